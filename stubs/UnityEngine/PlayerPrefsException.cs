// Stand-in for Unity's PlayerPrefsException: the error Unity's PlayerPrefs raises when it cannot store a value (the stand-in never needs to).
using System;

namespace UnityEngine
{
	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string error) : base(error) { }
	}
}
