// Stand-in for Unity's WWW: only the URL escaping helpers (no network).
using System.Net;

namespace UnityEngine
{
	public class WWW
	{
		// form-style escaping: unsafe characters as %XX of their UTF-8 bytes, space as '+'
		public static string EscapeURL(string s) => s == null ? null : WebUtility.UrlEncode(s);

		public static string UnEscapeURL(string s) => s == null ? null : WebUtility.UrlDecode(s);
	}
}
