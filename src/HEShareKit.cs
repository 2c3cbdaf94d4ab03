/*
 * WeChat sharing through a Java share proxy, built once from the current Unity activity.
 */
using UnityEngine;

public static class HEShareKit
{
	private static AndroidJavaObject m_AndroidShareProxy;

	/// <summary>
	/// Every share call gets the proxy through GetAndroidShareProxy, so the first one builds it.
	/// </summary>
	public static void WXShareAppContent (string title, string description, string imageName, string url)
	{
		GetAndroidShareProxy ().Call ("wxShareAppContent", title, description, imageName, url);
	}

	// scene: 0 chat, 1 moments
	public static void WXShareImage (string imagePath, int scene)
	{
		GetAndroidShareProxy ().Call ("wxShareImage", imagePath, scene);
	}

	/// <summary>
	/// Built on the first call and then reused: the UnityPlayer's current activity at that moment
	/// goes into the proxy's constructor, so later shares keep that same activity.
	/// </summary>
	private static AndroidJavaObject GetAndroidShareProxy ()
	{
		if (m_AndroidShareProxy == null) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			m_AndroidShareProxy = new AndroidJavaObject ("com.beltedor.sharekit.proxy.AndroidShareKitProxy", activity);
		}
		return m_AndroidShareProxy;
	}
}
