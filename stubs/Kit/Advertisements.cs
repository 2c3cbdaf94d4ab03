// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; AdStandIn says whether one
// is ready and how a shown one ends. The result comes back through a hidden "(AdStandIn)"
// GameObject after AdStandIn.PlaySeconds of unscaled time (0: on the next frame).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        public static bool IsReady() { return AdStandIn.VideoReady; }
        public static bool IsReady(string placementId) { return AdStandIn.VideoReady; }
        public static void Show() { Show(null, null); }
        public static void Show(ShowOptions options) { Show(null, options); }
        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (!AdStandIn.VideoReady)
            {
                if (callback != null) callback(ShowResult.Failed);
                return;
            }
            AdStandIn.Shown.Add(placementId);
            if (placementId == "rewardedVideo") AdStandIn.VideosShown++;
            else AdStandIn.InterstitialsShown++;
            AdStandIn.Play(AdStandIn.Result, callback);
        }
    }

    public static class AdStandIn
    {
        public static bool VideoReady = true;
        public static ShowResult Result = ShowResult.Finished;
        public static float PlaySeconds = 0f;
        // Placement ids shown (null: the default placement); "rewardedVideo" counts as a video,
        // any other placement as an interstitial.
        public static readonly List<string> Shown = new List<string>();
        public static int VideosShown, InterstitialsShown;

        private static AdPlayer s_Player;

        internal static void Play(ShowResult result, Action<ShowResult> callback)
        {
            if (s_Player == null)
            {
                GameObject go = new GameObject("(AdStandIn)");
                Object.DontDestroyOnLoad(go);
                s_Player = go.AddComponent<AdPlayer>();
            }
            s_Player.playing.Add(new AdPlayer.Ad { frame = Time.frameCount, left = PlaySeconds, result = result, callback = callback });
        }

        public static void Reset()
        {
            VideoReady = true; Result = ShowResult.Finished; PlaySeconds = 0f;
            Shown.Clear(); VideosShown = InterstitialsShown = 0;
        }
    }

    internal class AdPlayer : MonoBehaviour
    {
        internal class Ad { public int frame; public float left; public ShowResult result; public Action<ShowResult> callback; }
        internal readonly List<Ad> playing = new List<Ad>();

        private void Update()
        {
            foreach (Ad ad in playing.ToArray())
            {
                if (ad.frame == Time.frameCount) continue;
                ad.left -= Time.unscaledDeltaTime;
                if (ad.left > 0f) continue;
                playing.Remove(ad);
                if (ad.callback != null) ad.callback(ad.result);
            }
        }
    }
}
