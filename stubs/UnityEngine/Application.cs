// Stand-in for Unity's Application: scene loading by build index (through Engine's registered scenes) and OpenURL.
namespace UnityEngine
{
	public static class Application
	{
		/// Destroys the scene objects and builds the scene, in a following frame.
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.QueueLoad(index, false); }

		/// Builds the scene beside the loaded ones, in a following frame.
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Engine.QueueLoad(index, true); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}
}
