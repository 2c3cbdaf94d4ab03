/*
 * Video and interstitial ads through Unity Ads.
 */
using UnityEngine.Advertisements;

/// <summary>
/// Lazily created single instance that wraps Unity Ads: it checks and shows the rewarded-video zone
/// with the caller's options, and shows interstitials through the "video" placement without
/// options.
/// </summary>
public class AdManager
{
	private const string RewardedVideoZone = "rewardedVideo";

	private static AdManager m_Instance;

	public static AdManager Instance {
		get {
			if (m_Instance == null) {
				m_Instance = new AdManager ();
			}
			return m_Instance;
		}
	}

	public bool IsVideoReady ()
	{
		return Advertisement.IsReady (RewardedVideoZone);
	}

	public void ShowAdVideo (ShowOptions options)
	{
		Advertisement.Show (RewardedVideoZone, options);
	}

	public void ShowInterstitial ()
	{
		Advertisement.Show ("video");
	}
}
