// Stand-in for Unity's AudioSource: plays its clip (silently); isPlaying until Stop or the clip's length has passed in Time.time.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;

		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);

		// starts the clip from the beginning; without a clip nothing plays
		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void Stop() => playing = false;
	}
}
