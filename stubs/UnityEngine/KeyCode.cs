// Stand-in for Unity's KeyCode: keyboard keys, with Unity's numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
