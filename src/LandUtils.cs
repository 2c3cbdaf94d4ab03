/*
 * UI helpers for the screens: alpha fades of a whole UI tree, button tints, scale tweens.
 * Everything ignores the time scale, so it also runs while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public static class LandUtils
{
	// Fades every Graphic of go and its children to alpha.
	public static void DidFadeIn (GameObject go, float alpha, float time)
	{
		foreach (Graphic g in go.GetComponentsInChildren<Graphic> ()) {
			g.CrossFadeAlpha (alpha, time, true);
		}
	}

	public static void BtnDisable (GameObject btn, Color color)
	{
		TintChildren (btn, color);
	}

	public static void BtnAvailable (GameObject btn, Color color)
	{
		TintChildren (btn, color);
	}

	public static void TextFadeIn (Text text, float from, float to, float time)
	{
		text.CrossFadeAlpha (from, 0, true);
		text.CrossFadeAlpha (to, time, true);
	}

	public static void BtnFadeIn (GameObject btn, float from, float to, float time)
	{
		DidFadeIn (btn, from, 0);
		DidFadeIn (btn, to, time);
	}

	public static void ScaleTo (GameObject go, Vector3 scale, float time, float delay, iTween.EaseType easeType)
	{
		iTween.ScaleTo (go, iTween.Hash ("scale", scale, "time", time, "delay", delay, "easetype", easeType, "ignoretimescale", true));
	}

	// Tints the button's texts and images, not the button's own Image.
	private static void TintChildren (GameObject btn, Color color)
	{
		foreach (Graphic g in btn.GetComponentsInChildren<Graphic> ()) {
			if (g.gameObject != btn) {
				g.color = color;
			}
		}
	}
}
