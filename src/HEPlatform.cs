/*
 * Static front of HEPlatformManager for sharing and opening apps.
 */
public static class HEPlatform
{
	/// <summary>
	/// Forwards to HEPlatformManager.Instance; the text, image path and URL are passed on
	/// unchanged, with no checks here.
	/// </summary>
	public static void Share (string textToShare, string imagePath, string urlToShare)
	{
		HEPlatformManager.Instance.Share (textToShare, imagePath, urlToShare);
	}

	/// <summary>
	/// Unlike Share, no image path is given here.
	/// </summary>
	public static void ShareWithScreenshot (string textToShare, string urlToShare)
	{
		HEPlatformManager.Instance.ShareWithScreenshot (textToShare, urlToShare);
	}

	public static void OpenAppWithIdentifier (string appId, bool isInAppOpen)
	{
		HEPlatformManager.Instance.OpenAppWithIdentifier (appId, isInAppOpen);
	}
}
