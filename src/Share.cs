/*
 * Opens the Android share flow with plain text, with text plus a PNG of a texture, or with text
 * plus an audio file. It builds ACTION_SEND intents over JNI and starts them from Unity's current
 * activity. Each public method only logs in the editor; otherwise it starts a coroutine that waits
 * for the end of the frame and then does the work. The image route first writes the texture to
 * persistentDataPath under the given name. The image and audio routes attach a file Uri as
 * EXTRA_STREAM only when that file exists.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Share : MonoBehaviour {
    // Share simple text (no image)
    IEnumerator ShareAndroidText(string text)
    {
        // Each of the three coroutines puts its work off until the end of the current frame.
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // setAction, setType and putExtra return the Intent itself, so they are called with a
        // return type whose value is ignored.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    // Save image and share it with an optional text
    IEnumerator SaveAndShare(string text, Texture2D texture, string filename)
    {
        yield return new WaitForEndOfFrame();

        // EncodeToPNG needs a readable texture, and WriteAllBytes overwrites any earlier file with
        // the same name.
        byte[] bytes = texture.EncodeToPNG();
        // E.g. filename "img_123456" gives persistentDataPath + "/img_123456.png".
        string path = Application.persistentDataPath + "/" + filename + ".png";
        File.WriteAllBytes(path, bytes);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        // Existence is checked on the Java side; when the file is missing, the intent is still
        // sent with the text only.
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);

        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    // Share audio and text
    IEnumerator ShareTextAudio(string text, string path)
    {
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "audio/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The caller's path is passed to java.io.File unchanged.
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);

        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    // Public methods

    public void OnShareSimpleText(string text)
    {
        // JNI classes cannot be used in the editor, so each public method stops here after
        // logging.
        if (Application.isEditor)
        {       
            Debug.Log("Share with image");
            return;
        }
        StartCoroutine(ShareAndroidText(text));
    }

    public void OnShareTextWithImage(string text, Texture2D texture, string filename)
    {
        if (Application.isEditor)
        {
            Debug.Log("Share with image");
            return;
        }
        StartCoroutine(SaveAndShare(text, texture, filename));
    }

    public void OnShareTextWithAudio(string text, string path)
    {
        if (Application.isEditor)
        {
            Debug.Log("Share with audio");
            return;
        }
        StartCoroutine(ShareTextAudio(text, path));
    }
}
