// Stand-in for the ad services: Unity Ads (UnityEngine.Advertisements) and the AdMob controller.
// No ad is fetched or shown; a shown ad reports the outcome held in Advertisement.Outcome.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        /// <summary>What the next shown ad reports; null when no ad is ready. Only a test sets it.</summary>
        public static ShowResult? Outcome = ShowResult.Finished;

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Engine.Effect("ads initialized" + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId) => initialized && Outcome != null;

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Effect("ad shown: " + placementId);
            options.resultCallback(Outcome ?? ShowResult.Failed);
        }
    }
}

/// <summary>Kept across scenes; SceneLoading only says that an interstitial is due.</summary>
public class AdMobController : UnityEngine.MonoBehaviour
{
    public static AdMobController Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);
    }

    public void SceneLoading() => UnityEngine.Engine.Effect("admob: interstitial due");
}
