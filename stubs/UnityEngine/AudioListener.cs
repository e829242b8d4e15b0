// Stand-in for Unity's AudioListener: the ears of the scene; static pause and master volume.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;

		// host API: unpaused at full volume
		public static void Reset()
		{
			pause = false;
			volume = 1f;
		}
	}
}
