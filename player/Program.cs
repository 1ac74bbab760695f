// The start: the host's part that the Unity player does on the phone. It builds the scenes, runs
// frames and turns typed lines into touches and keys; device effects print as they happen.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Game time that passes after each command but wait and look.</summary>
    const float Step = 0.1f;

    static CamMainClass cam;
    static GameObject camFeed;

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("exception: " + e); }
        }
    }

    public static void Start()
    {
        cam = null;
        camFeed = null;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Run(Step);
    }

    public static void Execute(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        var target = GameObject.Find(arg);
        switch (words[0])
        {
            case "": return;
            case "tap" when target != null: Engine.Tap(target); break;
            case "press" when target != null: Engine.Press(target); break;
            case "release" when target != null: Engine.Release(target); break;
            case "tap" or "press" or "release": Console.WriteLine("no active object " + arg); return;
            case "key" when Enum.TryParse(arg, out KeyCode key): Engine.KeyUp(key); break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): Engine.Run(seconds); return;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "cam" when arg == "off" || arg == "on": camFeed?.SetActive(arg == "on"); break;
            case "cam" when Enum.TryParse(arg, out CamStat side):
                // No scene of the scripts holds the camera feed; this puts it on an object of its own.
                if (cam == null) (cam = new CamMainClass()).CreateCam(side, camFeed = new GameObject("CamFeed"));
                else cam.ChangeCam(side);
                break;
            case "look": Look(); return;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Engine.Run(Step);
    }

    static void Look()
    {
        foreach (var o in Engine.Objects)
        {
            var image = o.GetComponent<Image>();
            var text = o.GetComponent<Text>();
            Console.WriteLine("  " + o.name + (image ? $" sprite={image.sprite} color={image.color}" : "") + (text ? $" text={text.text}" : ""));
        }
    }
}
