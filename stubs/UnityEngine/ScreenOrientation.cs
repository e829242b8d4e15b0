// Stand-in for Unity's ScreenOrientation: the values of Screen.orientation.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		AutoRotation = 5
	}
}
