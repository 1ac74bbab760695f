/*
 * Checks the rules beneath the features, each from a fresh start: language choice, how saved prefs
 * decide locks, each ad outcome, torch and share fallbacks, camera choice for the devices a phone
 * reports, and helper extensions on empty or missing input. Camera tests build the camera class
 * directly through Cam, which replaces the device list first.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData("ru", "Да")]
    [InlineData("uk", "Да")]
    [InlineData("de", "Yes")]
    public void Localization_gives_russian_for_ru_and_uk_else_english(string culture, string yes)
    {
        // Ukrainian also gets the Russian texts, any other culture gets English, and an unknown
        // key returns parse error.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Assert.Equal(yes, Localization.inst.GetString("do"));
        Assert.Equal("parse error", Localization.inst.GetString("unknown"));
    }

    [Fact]
    public void Only_a_saved_zero_locks_and_the_first_run_saves_the_inspector_value()
    {
        // Prefs are written after start but before the menu opens: a saved 0 locks Body0, a saved
        // 2 still unlocks Body1, and the unsaved Body2 gets its inspector value, 0 here, stored.
        PlayerPrefs.SetInt("Body0", 0);
        PlayerPrefs.SetInt("Body1", 2);
        PlayerPrefs.SetInt("purple", 0);
        PlayerPrefs.SetInt("green", 2);
        Do("tap Do");
        Assert.NotNull(Find("Lock0"));
        Assert.Null(Find("Lock1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Body2"));
        Do("tap Body1");
        // Toggles follow the same rule: purple with 0 is off, green with 2 is on, and the unsaved
        // red and blue get 1 and 0 stored.
        Assert.Equal("purple_off", Look("purple").Item1);
        Assert.Equal("green_on", Look("green").Item1);
        Assert.Equal(1, PlayerPrefs.GetInt("red"));
        Assert.Equal(0, PlayerPrefs.GetInt("blue"));
    }

    [Theory]
    [InlineData(ShowResult.Skipped, false)]
    [InlineData(ShowResult.Failed, true)]
    [InlineData(null, true)]
    public void An_unfinished_ad_leaves_the_lock_and_a_failure_toasts(ShowResult? outcome, bool toast)
    {
        // A null outcome means no ad is shown at all; a skip keeps the lock quietly, while a
        // failure or no ad shows a toast.
        Advertisement.Outcome = outcome;
        Do("tap Do", "tap Body1", "tap Yes");
        Assert.Equal(outcome != null, Got("ad shown"));
        Assert.NotNull(Find("Lock1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Body1"));
        Assert.Equal(toast, Got("android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity, Failed to load the video"));
        Assert.Equal(toast, Got("android.widget.Toast.makeText.show()"));
    }

    [Fact]
    public void A_finished_ad_saves_the_unlock_when_its_object_is_not_found()
    {
        // No menu is open, so there is no Body2 object to unlock; the pref is still saved and the
        // lock is gone once the menu opens.
        ShowUnityAd.inst.ShowAd("Body2");
        Assert.Equal(1, PlayerPrefs.GetInt("Body2"));
        Do("tap Do");
        Assert.Null(Find("Lock2"));
    }

    [Fact]
    public void The_beam_leaves_the_torch_off_while_the_torch_setting_is_off()
    {
        Do("tap Do", "tap Body0", "tap Torch", "press TouchArea");
        Assert.NotNull(Find("Beam0"));
        Do("release TouchArea", "tap Torch");
        Assert.False(Got("Camera.open"));
    }

    [Fact]
    public void Share_without_the_file_sends_the_text_alone()
    {
        Do("tap Do", "tap Body0");
        Find("Share").GetComponent<Share>().OnShareTextWithAudio("song", "/nonexistent/song.mp3");
        Do("wait 0.1");
        Assert.True(Got("File exist : False"));
        Assert.False(Got("EXTRA_STREAM"));
        Assert.True(Got("startActivity(android.content.Intent)"));
    }

    static readonly WebCamDevice Back = new WebCamDevice { name = "B" };
    static readonly WebCamDevice Front = new WebCamDevice { name = "F", isFrontFacing = true };

    static CamMainClass Cam(CamStat side, params WebCamDevice[] devices)
    {
        WebCamTexture.devices = devices;
        var cam = new CamMainClass();
        cam.CreateCam(side, new GameObject("Feed"));
        return cam;
    }

    [Fact]
    public void Camera_uses_what_the_phone_has()
    {
        // With only a back camera a switch to front stays on B; with only a front camera F is used
        // while the status keeps the requested back side.
        var onlyBack = Cam(CamStat.back, Back);
        onlyBack.ChangeCam(CamStat.front);
        Assert.Equal((AvalibleCam.back, "B"), (onlyBack.AvalibleCamers, onlyBack.generetedTextures.deviceName));
        var onlyFront = Cam(CamStat.back, Front);
        Assert.Equal((AvalibleCam.front, "F", CamStat.back), (onlyFront.AvalibleCamers, onlyFront.generetedTextures.deviceName, onlyFront.Status));
        // Front with only a back camera gives no texture and logs Error step 2; no devices gives
        // none and no texture.
        Assert.Null(Cam(CamStat.front, Back).generetedTextures);
        Assert.True(Got("error: Error step 2"));
        var none = Cam(CamStat.back);
        Assert.Equal(AvalibleCam.none, none.AvalibleCamers);
        Assert.Null(none.generetedTextures);
    }

    [Theory]
    [InlineData(CamStat.back, -90, 90)]
    [InlineData(CamStat.front, 90, -90)]
    public void Camera_pause_turns_the_feed_by_its_side(CamStat side, float paused, float resumed)
    {
        Cam(side, Back, Front);
        var rect = Find("Feed").GetComponent<RectTransform>();
        Engine.Pause(true);
        // Pause turns the feed by -90 degrees for the back side and 90 for the front; resume gives
        // the opposite sign.
        Assert.Equal(paused, rect.localEulerAngles.z);
        Engine.Pause(false);
        Assert.Equal(resumed, rect.localEulerAngles.z);
    }

    [Fact]
    public void MyUtils_on_empty_lists_missing_names_and_missing_keys()
    {
        var none = new List<AudioSource>();
        Assert.Null(none.GetElementAtName("click"));
        Assert.Null(none.GetEmptySrc());
        Assert.Null(none.GetNotPlaying());
        // An empty list gives the default value, 0 for int, and a one-element list can only give
        // that element.
        Assert.Equal(0, new List<int>().RandomElement());
        Assert.Equal(7, new List<int> { 7 }.RandomElement());
        Assert.Null(SoundController.Instance.src.GetElementAtName("missing"));
        // An unnamed source at the front is not picked for click, since the tap still logs exactly
        // one click sound.
        SoundController.Instance.src.Insert(0, new AudioSource());
        Do("tap More");
        Assert.Equal(1, Count("sound: click"));
        // Loading a missing key returns false and also stores the key.
        Assert.False(MyUtils.LoadBool("unknown"));
        Assert.True(PlayerPrefs.HasKey("unknown"));
        MyUtils.SaveBool("saved", true);
        Assert.True(MyUtils.LoadBool("saved"));
        var image = new GameObject("Gray").AddComponent<Image>();
        // A new Image starts white; 0.5 gives 0.75 on each colour channel and leaves alpha at 1.
        image.ToGray(0.5f);
        Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 1), image.color);
    }
}
