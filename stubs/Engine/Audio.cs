// Stand-in for Unity's audio (UnityEngine): AudioClip, AudioSource, AudioListener. Nothing is heard; they keep
// the state (what plays, how long a clip lasts).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = lengthSamples / (float)frequency };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		[System.NonSerialized] bool m_Playing, m_Paused;
		[System.NonSerialized] float m_Start;

		public bool isPlaying => m_Playing && !m_Paused && clip != null && (loop || Time.unscaledTime - m_Start < clip.length);
		public void Play() { m_Playing = true; m_Paused = false; m_Start = Time.unscaledTime; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Pause() => m_Paused = true;
		public void UnPause() => m_Paused = false;
		public void Stop() { m_Playing = false; m_Paused = false; }

		internal override void EngineEnable(bool on)
		{
			if (on && playOnAwake && clip != null) Play();
			if (!on) Stop();
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}
