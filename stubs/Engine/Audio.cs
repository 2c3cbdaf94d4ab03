// Stand-in for Unity's audio (UnityEngine): AudioClip, AudioSource, AudioListener. Nothing is heard and
// nothing plays; they hold the settings the scripts give them.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
		public void Pause() { }
		public void UnPause() { }
		public void Stop() { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { set { } }
		public static float volume { set { } }
	}
}
