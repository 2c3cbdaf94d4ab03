/*
 * UI sounds for the screens, played through GameSound.
 */
public class UISound
{
	public void PlayButtonClick ()
	{
		UnitySingleton<GameSound>.Instance.PlayButtonClick ();
	}

	public void PlayCamera ()
	{
		UnitySingleton<GameSound>.Instance.PlayCamera ();
	}
}
