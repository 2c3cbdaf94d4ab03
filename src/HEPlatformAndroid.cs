/*
 * Implements sharing and app launching by calling a Java platform proxy, which is created from the
 * current Unity activity on first use.
 */
using UnityEngine;
using System;

internal class HEPlatformAndroid : HEPlatformPlatform
{
	private const string kUnityActivityClassName = "com.unity3d.player.UnityPlayer";

	private AndroidJavaObject m_AndroidPlatformProxy;

	private bool m_InitCalled;

	public override void CleanNotification()
	{
	}

	public override void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
	{
	}

	public override void Share(string textToShare, string imagePath, string urlToShare)
	{
		// The text, image path and URL reach Java unchanged and in that order.
		GetAndroidPlatformProxy().Call("share", textToShare, imagePath, urlToShare);
	}

	public override void OpenAppWithIdentifier(string appId, bool isInAppOpen)
	{
		// Only appId reaches Java; isInAppOpen is not passed on.
		GetAndroidPlatformProxy().Call("openAppWithIdentifier", appId);
	}

	public override void RegistNotificationSettings()
	{
	}

	private AndroidJavaObject GetAndroidPlatformProxy()
	{
		// Built once; every later call reuses the same proxy object.
		if (!m_InitCalled)
		{
			m_InitCalled = true;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(kUnityActivityClassName);
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			m_AndroidPlatformProxy = new AndroidJavaObject("com.beltedor.platform.proxy.AndroidPlatformProxy", currentActivity);
		}
		return m_AndroidPlatformProxy;
	}
}
