/*
 * Extension helpers: lookups over AudioSource collections and a random pick, colour blends for UI
 * Images, and bool storage in PlayerPrefs as 1 or 0. Each lookup returns null or default on an
 * empty collection, and otherwise the first match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;

public static class MyUtils  {

    #region Sound selection
    public static T RandomElement<T>(this ICollection<T> list)
    {
        if (list.Count < 1) return default(T);
        // The int overload of Random.Range excludes the max, so for Count 3 the index is 0, 1 or
        // 2.
        int rand = UnityEngine.Random.Range(0, list.Count);
        return list.ElementAt(rand);
    }

    public static AudioSource GetElementAtName(this ICollection<AudioSource> list, string name)
    {
        if (list.Count < 1) return null;
        return list.FirstOrDefault(s => s.clip != null && s.clip.name == name);
    }

    public static AudioSource GetEmptySrc(this ICollection<AudioSource> list)
    {
        if (list.Count < 1) return null;
        return list.FirstOrDefault(s => s.clip == null);
    }

    public static AudioSource GetNotPlaying(this ICollection<AudioSource> list)
    {
        if (list.Count < 1) return null;
        return list.FirstOrDefault(s => !s.isPlaying);
    }
    #endregion

    #region Gray image

    public static void ToGray(this Image img, float time)
    {
        // time 0 sets the colour straight to gray and time 1 leaves it unchanged. At 0.5, white
        // (1,1,1) becomes (0.75,0.75,0.75), since Color.gray is 0.5 per channel.
        img.color = Color.Lerp(Color.gray, img.color, time);     
    }

    public static void ToWhite(this Image img, float time)
    {
        img.color = Color.Lerp(Color.white, img.color, time);
    }

    public static void ToColor(this Image img, Color color, float time)
    {        
        img.color = Color.Lerp(color, img.color, time);
    }


    public static void SaveBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
    public static bool LoadBool(string name)
    {
        // A missing key is stored as false, so it exists from then on.
        if (!PlayerPrefs.HasKey(name))
        {
        SaveBool(name,false);
        return false;
        }
        return PlayerPrefs.GetInt(name) == 1;
    }
    #endregion


}
