using UnityEngine;

/// <summary>
/// Android features through the Java bridge; in the editor the text is only logged.
/// </summary>
public class NativeFeatues {

    public static NativeFeatues inst = new NativeFeatues();

    public void ShowLongToast(string text)
    {
        if (Application.isEditor)
        {
            Debug.Log(text);
            return;
        }
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // A toast must be made on the activity's UI thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", currentActivity, text, toastClass.GetStatic<int>("LENGTH_LONG"));
            toast.Call("show");
        }));
    }
}
