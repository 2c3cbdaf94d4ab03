// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; AdStandIn says whether one
// is ready and how a shown one ends (finished, unless a test says otherwise). The result comes
// back through a hidden "(AdStandIn)" GameObject on the next frame.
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
        public static bool IsReady(string placementId) { return AdStandIn.VideoReady; }
        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (placementId == "rewardedVideo") AdStandIn.VideosShown++;
            else AdStandIn.InterstitialsShown++;
            AdStandIn.Play(options == null ? null : options.resultCallback);
        }
    }

    public static class AdStandIn
    {
        public static bool VideoReady = true;
        public static ShowResult Result = ShowResult.Finished;
        // Ads shown: placement "rewardedVideo" counts as a video, any other placement as an interstitial.
        public static int VideosShown, InterstitialsShown;

        private static AdPlayer s_Player;

        internal static void Play(Action<ShowResult> callback)
        {
            if (s_Player == null)
            {
                GameObject go = new GameObject("(AdStandIn)");
                Object.DontDestroyOnLoad(go);
                s_Player = go.AddComponent<AdPlayer>();
            }
            s_Player.playing.Add(new AdPlayer.Ad { frame = Time.frameCount, callback = callback });
        }

        public static void Reset()
        {
            VideoReady = true;
            Result = ShowResult.Finished;
            VideosShown = InterstitialsShown = 0;
        }
    }

    internal class AdPlayer : MonoBehaviour
    {
        internal class Ad { public int frame; public Action<ShowResult> callback; }
        internal readonly List<Ad> playing = new List<Ad>();

        private void Update()
        {
            foreach (Ad ad in playing.ToArray())
            {
                if (ad.frame == Time.frameCount) continue;
                playing.Remove(ad);
                if (ad.callback != null) ad.callback(AdStandIn.Result);
            }
        }
    }
}
