/*
 * Shows a rewarded Unity Ads video and unlocks the item the caller named if the video is watched
 * to the end. The first instance becomes the persistent singleton and initializes Advertisement,
 * and later copies destroy themselves. ShowAd stores the item name and shows the ad if the zone is
 * ready, or shows an error toast. While the ad runs, the game clock is paused. The result callback
 * writes the unlock to PlayerPrefs and refreshes any Selector or ToogleColor on the GameObject
 * with that name.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowUnityAd : MonoBehaviour {

    public string description = "Параметры для UnityAdS";
    public string ZoneID = "rewardedVideo";
    public string UnityKey = "Введити UnityID";
    public bool UnityTestMode;

    private string tempUnlockObject;
    public static bool isInternetConnected = false;

    public static ShowUnityAd inst;

    void Awake()
    {
       
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(UnityKey, UnityTestMode);
        }
        else Destroy(gameObject);
    }

    public void ShowAd(string tempObject)
    {
        // Kept in a field because the result arrives later in AdCallbackhandler.
        tempUnlockObject = tempObject;

        if (string.Equals(ZoneID, string.Empty))
        {
            ZoneID = null;
        }

        ShowOptions options = new ShowOptions { resultCallback = AdCallbackhandler };

        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
            StartCoroutine(WaitForAd());
        }
        else
        {
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Unlock();
                break;
            // A skipped ad unlocks nothing.
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:              
                NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
                break;
        }
    }

    void Unlock()
    {
        

        // Writes 1, which Selector.Unlocker reads as unlocked, even when no object with that name
        // is in the current scene.
        PlayerPrefs.SetInt(tempUnlockObject,1);
        var tog = GameObject.Find(tempUnlockObject);
        if(tog == null) return;
        if (tog.GetComponent<Selector>())
        {
            tog.GetComponent<Selector>().Unlocker();
        }

        if (tog.GetComponent<ToogleColor>())
        {
            tog.GetComponent<ToogleColor>().Unlocker();
        }
    }
    IEnumerator WaitForAd()
    {
        // yield return null ignores timeScale, so polling goes on while paused; the first yield
        // skips a frame before isShowing is checked, and the saved scale is restored afterwards.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
