/*
 * Drives the app's features end to end: each test sends scripted inputs through Do, then checks
 * which objects exist, the sprite and tint of images, saved prefs and the engine's effect log. Got
 * passes when any entry contains the text, while Count needs an exact match, so counts stay
 * precise. State such as unlocks or the chosen body carries over only within one test.
 */
using System.IO;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the design's list, driven through the player.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Menu_keeps_the_screen_on_asks_for_the_camera_and_serves_its_buttons()
    {
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Got("permission asked: WebCam"));
        Do("tap More", "tap PrivPolice", "key Escape");
        Assert.True(Got("open url: market://search?q=pub:Sample+Studio"));
        Assert.True(Got("open url: this is URL on Priv police"));
        Assert.True(Engine.HasQuit);
        Do("tap Do");
        Assert.NotNull(Find("Body0"));
        Assert.True(Got("admob: interstitial due"));
        // Count needs an exact match, so three plain click entries are expected across all the
        // inputs of this test.
        Assert.Equal(3, Count("sound: click"));
    }

    [Fact]
    public void Unlocked_body_loads_the_laser_scene_and_a_locked_one_opens_the_popup()
    {
        Do("tap Do", "tap Body1");
        Assert.NotNull(Find("AdPanel"));
        Do("tap Close", "tap Body0");
        Assert.NotNull(Find("LaserBody0"));
        Assert.Null(Find("Body0"));
    }

    [Fact]
    public void Finished_ad_unlocks_the_body()
    {
        Do("tap Do", "tap Body1", "tap Yes");
        Assert.True(Got("ad shown: rewardedVideo"));
        Assert.Null(Find("AdPanel"));
        Assert.Null(Find("Lock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Body1"));
        Assert.Equal(1, Time.timeScale);
        Do("tap Body1");
        Assert.NotNull(Find("LaserBody1"));
        // The static is cleared so a new component can take it, and the object stays inactive
        // while the component is added so UnityTestMode is set before its start-up code runs on
        // activation.
        ShowUnityAd.inst = null;
        var ads = new GameObject("Ads");
        ads.SetActive(false);
        ads.AddComponent<ShowUnityAd>().UnityTestMode = true;
        ads.SetActive(true);
        Assert.True(Got("ads initialized in test mode"));
    }

    [Fact]
    public void Laser_scene_shows_only_the_chosen_body_and_each_toggle_state()
    {
        Do("tap Do", "tap Body0", "tap red");
        Assert.NotNull(Find("LaserBody0"));
        Assert.Null(Find("LaserBody1"));
        Assert.Null(Find("LaserBody2"));
        Assert.Equal(("red_on", Color.white), Look("red"));
        Assert.Equal(("purple_on", Color.gray), Look("purple"));
        Assert.Equal(("green_off", Color.white), Look("green"));
    }

    [Fact]
    public void Unlocked_toggle_sets_the_colour_and_a_locked_one_opens_the_popup()
    {
        Do("tap Do", "tap Body0", "tap purple", "tap blue");
        // Purple is unlocked on a fresh start and becomes the colour; blue is locked, so its tap
        // opens the popup and the colour stays purple.
        Assert.Equal(ColorLaser.purple, GameObserver.inst.actualColor);
        Assert.NotNull(Find("AdPanel"));
    }

    [Fact]
    public void Beam_shows_in_the_colour_with_torch_and_vibration_while_held()
    {
        Do("tap Do", "tap Body0", "tap red", "press TouchArea", "wait 1");
        Assert.Equal(("beam_red", Color.white), Look("Beam0"));
        Assert.True(Got("sound: laser_on"));
        Assert.True(Got("setFlashMode(torch)"));
        // Two vibrations come in one held second; the same count after release shows none come
        // while the beam is off.
        Assert.Equal(2, Count("vibrate"));
        Do("release TouchArea", "wait 1");
        Assert.Null(Find("Beam0"));
        Assert.True(Got("sound: laser_off"));
        Assert.True(Got("java android.hardware.Camera.open.release()"));
        Assert.Equal(2, Count("vibrate"));
        Do("press TouchArea", "release TouchArea", "press TouchArea", "wait 1");
        // Three more vibrations over two presses and a held second show vibration starts again
        // with each new press.
        Assert.Equal(5, Count("vibrate"));
    }

    [Fact]
    public void Settings_flip_vibration_and_torch_and_the_torch_follows_at_once()
    {
        // The touch area is still pressed when the torch is switched off, so the torch stops
        // mid-beam: the preview stops and the laser goes inactive.
        Do("tap Do", "tap Body0", "tap Vibration", "press TouchArea", "tap Torch");
        Assert.Equal("Vibration_off", Look("Vibration").Item1);
        Assert.Equal("Torch_off", Look("Torch").Item1);
        Assert.False(Got("vibrate"));
        Assert.True(Got("stopPreview()"));
        Assert.False(Laser.inst.Active);
        Do("tap Torch");
        Assert.Equal("Torch_on", Look("Torch").Item1);
        Assert.True(Laser.inst.Active);
    }

    [Fact]
    public void Share_saves_the_picture_and_sends_the_intents()
    {
        Do("tap Do", "tap Body0", "tap Share");
        string file = Engine.Effects.Single(e => e.StartsWith("java new java.io.File("));
        // The entry reads java new java.io.File(path); the 22 characters of that prefix are
        // skipped and the closing parenthesis is dropped, leaving the path.
        string path = file.Substring(22, file.Length - 23);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, File.ReadAllBytes(path).Take(4));
        Assert.True(Got("EXTRA_TEXT, A powerful laser beam on the phone! In app Super Powerful Laser Sim #lasersim"));
        Assert.True(Got("putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.fromFile)"));
        var share = Find("Share").GetComponent<Share>();
        // These calls bypass the button, and the short wait gives them time to run before the log
        // is checked.
        share.OnShareSimpleText("text only");
        share.OnShareTextWithAudio("with audio", path);
        Do("wait 0.1");
        Assert.True(Got("EXTRA_TEXT, text only"));
        Assert.True(Got("setType(text/plain)"));
        Assert.True(Got("setType(audio/*)"));
        // Two streams come from the picture and the audio file; three activity starts come from
        // the button and the two direct calls.
        Assert.Equal(2, Engine.Effects.Count(e => e.Contains("EXTRA_STREAM")));
        Assert.Equal(3, Engine.Effects.Count(e => e.EndsWith("startActivity(android.content.Intent)")));
    }

    [Fact]
    public void Camera_feed_switches_pauses_follows_its_object_and_keeps_rotation_and_aspect()
    {
        Do("cam back");
        var feed = Find("CamFeed");
        // The texture is read afresh on each call because switching sides replaces it; back keeps
        // the first one so its stop can be checked.
        WebCamTexture Feed() => (WebCamTexture)feed.GetComponent<RawImage>().material.mainTexture;
        var back = Feed();
        Assert.Equal(("Camera 0", true), (back.deviceName, back.isPlaying));
        Do("cam front");
        Assert.Equal(("Camera 1", true, false), (Feed().deviceName, Feed().isPlaying, back.isPlaying));
        Assert.True(Engine.Effects.IndexOf("camera Camera 0 stops") < Engine.Effects.IndexOf("camera Camera 1 plays"));
        Do("pause");
        Assert.False(Feed().isPlaying);
        Do("resume", "cam off");
        Assert.False(Feed().isPlaying);
        Do("cam on");
        Feed().videoRotationAngle = 90;
        Feed().videoVerticallyMirrored = true;
        Feed().width = 1280;
        Feed().height = 720;
        Do("wait 0.1");
        Assert.True(Feed().isPlaying);
        Assert.Equal(90, feed.GetComponent<RectTransform>().localEulerAngles.z);
        Assert.Equal(new Rect(1, 0, -1, 1), feed.GetComponent<RawImage>().uvRect);
        // 1280 divided by 720 is about 1.778, which is 1.78 to two decimal places.
        Assert.Equal(1.78, feed.GetComponent<AspectRatioFitter>().aspectRatio, 2);
    }

    [Fact]
    public void Texts_follow_the_system_language()
    {
        // The culture changes after the player has started, so the popup texts are looked up when
        // shown, not at start.
        CultureInfo.CurrentUICulture = new CultureInfo("ru");
        Do("tap Do", "tap Body1");
        Assert.Equal("Открыть новый элемент после просмотра рекламы?", Find("AdPanel").GetComponent<Text>().text);
        Assert.Equal("Да", Find("Yes").GetComponent<Text>().text);
    }
}
