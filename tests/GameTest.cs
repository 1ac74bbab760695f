using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh on a reset engine, with the scripts' statics cleared as a new
/// app start would have them, and drives it with the player's own commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        ShowUnityAd.inst = null;
        SoundController.Instance = null;
        AdMobController.Instance = null;
        GlobalObserver.inst = new GlobalObserver();
        CultureInfo.CurrentUICulture = new CultureInfo("en");
        Player.Start();
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Player.Execute(line);
    }

    protected static bool Got(string effect) => Engine.Effects.Any(e => e.Contains(effect));

    protected static int Count(string effect) => Engine.Effects.Count(e => e == effect);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static (string, Color) Look(string name)
    {
        var image = Find(name).GetComponent<Image>();
        return (image.sprite.name, image.color);
    }
}
