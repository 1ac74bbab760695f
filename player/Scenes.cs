// The host's part of the three scenes: the objects that each Unity scene holds, with the values that
// its inspector would set. Sprites, clips and the share texture are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Scene builders are keyed by build index, and Engine.Load runs the chosen one. Player.Start
    /// calls this before LoadScene(0), so the menu is built at the end of the first frame it runs.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Bodies;
        Engine.Scenes[2] = LaserScene;
    }

    /// <summary>
    /// During a scene build, AddComponent waits until the whole build ends before it sends Awake
    /// and OnEnable. That way every field a builder sets after Add is already in place when the
    /// script wakes.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        return o.AddComponent<T>();
    }

    /// <summary>
    /// A sprite that holds only a name, which is what look prints for it.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Menu()
    {
        var sound = Add<SoundController>("SoundController");
        sound.src = new List<AudioSource>();
        sound.clip = new[] { "click", "laser_on", "laser_off" }.Select(n => new AudioClip { name = n }).ToList();
        Add<ShowUnityAd>("ShowUnityAd");
        Add<AdMobController>("AdMobController");
        var menu = Add<MainMenuControll>("MainMenuControll");
        menu._Do = Add<Button>("Do");
        menu._More = Add<Button>("More");
        menu._PrivPolice = Add<Button>("PrivPolice");
    }

    static void Bodies()
    {
        for (int i = 0; i < 3; i++)
        {
            // Body0 starts unlocked, and Body1 and Body2 start locked, each with its lock image as
            // a child object.
            var body = Add<Selector>("Body" + i);
            body.gameObject.AddComponent<Image>().sprite = Art("body" + i);
            body.numberBag = i;
            body.isLock = i > 0;
            body.lockImage = Add<Image>("Lock" + i, body.gameObject);
            body.lockImage.sprite = Art("lock");
        }
        Popup();
    }

    static void LaserScene()
    {
        Add<Laser>("Laser");
        var observer = Add<GameObserver>("GameObserver");
        observer.moreLasers = new List<LaserBodyHandler>();
        for (int i = 0; i < 3; i++)
        {
            var body = Add<LaserBodyHandler>("LaserBody" + i);
            body.laser = Add<Image>("Beam" + i, body.gameObject);
            // Turned off during the build, so the beam gets no Awake or OnEnable until a script
            // activates it.
            body.laser.gameObject.SetActive(false);
            observer.moreLasers.Add(body);
        }
        observer.listToogle = new List<ToogleColor>();
        foreach (var color in new[] { ColorLaser.purple, ColorLaser.red, ColorLaser.green, ColorLaser.blue })
        {
            var toggle = Add<ToogleColor>(color.ToString());
            toggle.gameObject.AddComponent<Image>();
            toggle.myColor = color;
            toggle.On = Art(color + "_on");
            toggle.Off = Art(color + "_off");
            // Locks every colour declared at or after green in ColorLaser.
            toggle.isLock = color >= ColorLaser.green;
            observer.listToogle.Add(toggle);
        }
        // One beam sprite for each ColorLaser value, not only for the four toggles.
        observer.spcolor = Enum.GetValues<ColorLaser>().Select(c => new ColorSprite { col = c, sp = Art("beam_" + c) }).ToList();
        Add<TouchHandler>("TouchArea");
        Setting("Vibration", true);
        Setting("Torch", false);
        var share = Add<Button>("Share").gameObject;
        share.AddComponent<Share>();
        // A 64 by 64 texture, which this setup encodes as a blank PNG.
        share.AddComponent<BtnShare>().tex = new Texture2D(64, 64);
        Popup();
    }

    static void Setting(string name, bool isVibartion)
    {
        // The settings observer sits on the button's own object. isVibartion is true only for the
        // vibration setting and false for the torch.
        var setting = Add<Button>(name).gameObject.AddComponent<VabrationStatObserv>();
        setting.gameObject.AddComponent<Image>();
        setting.isVibartion = isVibartion;
        setting.on = Art(name + "_on");
        setting.off = Art(name + "_off");
    }

    static void Popup()
    {
        // The Popup object stays active, so popup wakes and sets its instance. AdPanel, Yes and
        // Close under it start hidden, and GameObject.Find skips them until Init shows the panel.
        var dialog = Add<popup>("Popup");
        dialog.description = Add<Text>("AdPanel", dialog.gameObject);
        dialog.panel = dialog.description.gameObject;
        dialog.yes = Add<Button>("Yes", dialog.panel);
        dialog.yesText = dialog.yes.gameObject.AddComponent<Text>();
        dialog.close = Add<Button>("Close", dialog.panel);
        dialog.panel.SetActive(false);
    }
}
