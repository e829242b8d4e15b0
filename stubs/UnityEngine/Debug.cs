// Stand-in for Unity's Debug: writes log lines to the console; the host can silence them or listen.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// host API: true keeps the console quiet (Logged still fires)
		public static bool Silent;
		// host API: level "Log", "Warning" or "Error", then the message
		public static event Action<string, string> Logged;

		public static void Log(object message) => Write("Log", message);
		public static void Log(object message, Object context) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogWarning(object message, Object context) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		public static void LogError(object message, Object context) => Write("Error", message);
		public static void LogException(Exception exception) => Write("Error", exception);

		// host API: back to a loud console (listeners stay subscribed)
		public static void Reset() => Silent = false;

		static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (!Silent)
				Console.WriteLine(level == "Log" ? text : level + ": " + text);
			Logged?.Invoke(level, text);
		}
	}
}
