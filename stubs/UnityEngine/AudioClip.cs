// Stand-in for Unity's AudioClip: a named sound of a given length (no samples).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// host API: a clip that lasts the given seconds
		public static AudioClip Create(string name, float seconds) => new AudioClip { name = name, length = seconds };
	}
}
