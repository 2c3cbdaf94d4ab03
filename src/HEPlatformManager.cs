/*
 * A singleton front for platform features that always delegates to an HEPlatformAndroid created on
 * first use. It turns an hour of the day into a full date for notifications. For screenshot
 * sharing, it captures the screen, waits a second in a coroutine, then shares the saved file.
 */
using System;
using UnityEngine;
using System.Collections;

internal class HEPlatformManager : HESingleton<HEPlatformManager>
{
	private HEPlatformPlatform m_Impl;

	private bool m_Initialized;

	private HEPlatformPlatform GetImpl()
	{
		if (!m_Initialized)
		{
			m_Initialized = true;
			m_Impl = new HEPlatformAndroid();
			return m_Impl;
		}
		return m_Impl;
	}

	public void CleanNotification()
	{
		GetImpl().CleanNotification();
	}

	public void NotificationMessage(string message, int hour, bool isRepeatDay)
	{
		int year = DateTime.Now.Year;
		int month = DateTime.Now.Month;
		int day = DateTime.Now.Day;
		// Builds today's date at the given hour, with minutes and seconds at zero: hour 20 gives
		// 20:00:00 today. An hour outside 0–23 makes the DateTime constructor throw.
		DateTime newDate = new DateTime(year, month, day, hour, 0, 0);
		NotificationMessage(message, newDate, isRepeatDay);
	}

	public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
	{
		GetImpl().NotificationMessage(message, newDate, isRepeatDay);
	}

	public void Share(string textToShare, string imagePath, string urlToShare)
	{
		GetImpl().Share(textToShare, imagePath, urlToShare);
	}

	public void ShareWithScreenshot(string textToShare, string urlToShare)
	{
		// A relative file name is saved under persistentDataPath, which is the same path the
		// coroutine reads the image from.
		Application.CaptureScreenshot("Screenshot.png");
		StartCoroutine(ScreenshotCompleteToShare(textToShare, urlToShare));
	}

	public void OpenAppWithIdentifier(string appId, bool isInAppOpen)
	{
		GetImpl().OpenAppWithIdentifier(appId, isInAppOpen);
	}

	public void RegistNotificationSettings()
	{
		GetImpl().RegistNotificationSettings();
	}

	private IEnumerator ScreenshotCompleteToShare(string textToShare, string urlToShare)
	{
		yield return new WaitForSeconds(1f);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";
		Share(textToShare, shareToImage, urlToShare);
	}
}
