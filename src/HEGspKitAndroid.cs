/*
 * Forwards analytics steps, payment requests and resume notices from the game to a Java proxy
 * object on the Android side. The proxy is built on first use from the current Unity activity and
 * is initialised once with the fixed key, platform and app credentials. Every public method goes
 * through GetAndroidGspProxy, so that setup always happens first.
 */
using UnityEngine;

internal class HEGspKitAndroid : HEGspKitPlatform
{
	private const string kUnityActivityClassName = "com.unity3d.player.UnityPlayer";

	private const string kCallbackGameObjectName = "(singleton) HEGspKitManager";

	private const string kDcKey = "YOUR_DC_KEY";

	private const string kPlatform = "googleplay";

	private const string kGspAppId = "YOUR_GSP_APP_ID";

	private const string kGspAppSecret = "YOUR_GSP_APP_SECRET";

	private AndroidJavaObject m_AndroidGspProxy;

	private bool m_InitCalled;

	/// <summary>
	/// Builds and initialises the proxy ahead of the first real call.
	/// </summary>
	public override void RegisterGspModel()
	{
		GetAndroidGspProxy();
	}

	public override void DC5(int step)
	{
		GetAndroidGspProxy().Call("dc5", step);
	}

	public override void DCStepOfTutorial(int step)
	{
		GetAndroidGspProxy().Call("dcStepOfTutorial", step);
	}

	public override void DC101(string category, string subCategory, string attachStatus)
	{
		GetAndroidGspProxy().Call("dc101", category, subCategory, attachStatus);
	}

	public override void ShowPayment(string validSkuListStrings)
	{
		GetAndroidGspProxy().Call("showPayment", validSkuListStrings, kCallbackGameObjectName);
	}

	public override void RequestPayment(string validSkuID)
	{
		GetAndroidGspProxy().Call("requestPayment", validSkuID, kCallbackGameObjectName);
	}

	public override void RestoreIAP()
	{
	}

	/// <summary>
	/// Only the return to the foreground is forwarded; pausing sends nothing.
	/// </summary>
	public override void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			GetAndroidGspProxy().Call("gspWillEnterForeground");
		}
	}

	private AndroidJavaObject GetAndroidGspProxy()
	{
		// The flag is set before the proxy is built, so construction and initGspKit run at most
		// once.
		if (!m_InitCalled)
		{
			m_InitCalled = true;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(kUnityActivityClassName);
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			m_AndroidGspProxy = new AndroidJavaObject("com.beltedor.gsp.android.proxy.AndroidGspProxy", currentActivity);
			m_AndroidGspProxy.Call("initGspKit", kDcKey, kPlatform, kGspAppId, kGspAppSecret);
		}
		return m_AndroidGspProxy;
	}
}
