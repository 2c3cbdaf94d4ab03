/*
 * The game's sounds: background music (from the start) on one AudioSource, effects as one-shots
 * on another. Both sources are added in Awake; the clips are set in the scene and an unset effect
 * clip plays nothing.
 */
using UnityEngine;

public class GameSound : UnitySingleton<GameSound>
{
	[SerializeField]
	private AudioClip m_Music;
	[SerializeField]
	private AudioClip m_FallDownFloter;
	[SerializeField]
	private AudioClip m_FallDownWater;
	[SerializeField]
	private AudioClip m_Die;
	[SerializeField]
	private AudioClip m_Hit;
	[SerializeField]
	private AudioClip m_EatGold;
	[SerializeField]
	private AudioClip m_Fish;
	[SerializeField]
	private AudioClip m_ButtonClick;
	[SerializeField]
	private AudioClip m_Camera;

	private AudioSource m_MusicSource;
	private AudioSource m_EffectSource;

	void Awake ()
	{
		m_MusicSource = gameObject.AddComponent<AudioSource> ();
		m_MusicSource.clip = m_Music;
		m_MusicSource.loop = true;
		m_EffectSource = gameObject.AddComponent<AudioSource> ();
	}

	void Start ()
	{
		PlayMusic ();
	}

	public void PlayMusic ()
	{
		m_MusicSource.Play ();
	}

	public void StopMusic ()
	{
		m_MusicSource.Stop ();
	}

	public float GetMusicVolume ()
	{
		return m_MusicSource.volume;
	}

	public void SetMusicVolume (float volume)
	{
		m_MusicSource.volume = volume;
	}

	public void PlayFallDownFloter () { PlayEffect (m_FallDownFloter); }
	public void PlayFallDownWater () { PlayEffect (m_FallDownWater); }
	public void PlayDie () { PlayEffect (m_Die); }
	public void PlayHit () { PlayEffect (m_Hit); }
	public void PlayEatGold () { PlayEffect (m_EatGold); }
	public void PlayFish () { PlayEffect (m_Fish); }
	public void PlayButtonClick () { PlayEffect (m_ButtonClick); }
	public void PlayCamera () { PlayEffect (m_Camera); }

	private void PlayEffect (AudioClip clip)
	{
		if (clip != null) {
			m_EffectSource.PlayOneShot (clip);
		}
	}
}
