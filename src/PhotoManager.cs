/*
 * Takes a screenshot at the end of a run and keeps its file path and texture for sharing and the
 * photo screen.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class PhotoManager : UnitySingleton<PhotoManager>
{
	// full path of the last screenshot, "" before any
	public string currentScreenshotFile = "";
	public Texture2D screenshotTexture;

	private int m_Count;

	public void TakeScreenshot ()
	{
		m_Count++;
		string name = "Screenshot_" + m_Count + ".png";
		Application.CaptureScreenshot (name);
		StartCoroutine (LoadScreenshot (name));
	}

	// The file is written at the end of the frame, so it is read in the next one.
	private IEnumerator LoadScreenshot (string name)
	{
		yield return null;
		currentScreenshotFile = Application.persistentDataPath + "/" + name;
		Texture2D texture = new Texture2D (2, 2);
		texture.LoadImage (File.ReadAllBytes (currentScreenshotFile));
		screenshotTexture = texture;
	}
}
