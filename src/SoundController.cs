/*
 * Keeps one persistent sound player. The first instance becomes Instance and creates an
 * AudioSource for each non-null clip in clip, adding it to src; later copies destroy themselves.
 * Play and Stop find a source by its clip's name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SoundController : MonoBehaviour {

    public static SoundController Instance;

    public List<AudioSource> src;
    public List<AudioClip> clip;

    void Start()
    {
       if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            init();
        }
        else Destroy(gameObject);
    }

    void init()
    {
        foreach (var cli in clip.Where(cli => cli != null))
        {
            var source = gameObject.AddComponent<AudioSource>();
            source.clip = cli;
            src.Add(source);
        }
    }

    public void Play(string name, bool isloop = false)
    {
        // Matching uses the AudioClip asset name; with isloop true, the clip repeats until Stop is
        // called with the same name.
        AudioSource s = src.GetElementAtName(name);
        s.loop = isloop;
        s.Play();
    }

    public void Stop(string name)
    {
        AudioSource s = src.GetElementAtName(name);
        s.Stop();
    }
}
