/*
 * Drives the phone flashlight through the Android Camera API over JNI, and triggers vibration.
 * FL_Start opens camera 0, sets its flash mode to torch and starts preview. FL_Stop stops preview
 * and releases the camera. Active records the current state, so a repeated start or stop does
 * nothing. In the editor both methods return at once, and disabling the component turns the torch
 * off.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    public bool Active;
    public static Laser inst;
    private AndroidJavaClass cameraClass;   // android.hardware.Camera

    private AndroidJavaObject camera1;      // android.hardware.Camera object
    void Awake()
    {
        inst = this;

        // cameraClass stays null in the editor, and the FL methods return before they use it.
        if (Application.isEditor) return;
        cameraClass = new AndroidJavaClass("android.hardware.Camera");
    }

    void OnDisable()
    {
  
        FL_Stop();
    }

    public void FL_Start()
    {
        if (Application.isEditor ) return;
        if (Active) return;
        int id = 0;
        camera1 = cameraClass.CallStatic<AndroidJavaObject>("open", id);

        if (camera1 != null)
        {
            AndroidJavaObject cameraParameters = camera1.Call<AndroidJavaObject>("getParameters");
            cameraParameters.Call("setFlashMode", "torch");
            camera1.Call("setParameters", cameraParameters);
            camera1.Call("startPreview");
            Active = true;
        }
        else
        {
            Debug.LogError("[CameraParametersAndroid] Camera not available");
        }

    }

    public void Vibrate()
    {
        // Vibrates only while the global vibration setting is on.
        if (GlobalObserver.inst.vibration)
        Handheld.Vibrate();
        
    }

    public void FL_Stop()
    {
      
        if (Application.isEditor ) return;
        // Active is cleared only after the camera is released, so a failed stop leaves the state
        // as on.
        if (!Active) return;
        
        if (camera1 != null)
        {
            camera1.Call("stopPreview");
            camera1.Call("release");
            Active = false;
        }
        else
        {
            Debug.LogError("[CameraParametersAndroid] Camera not available");
        }
    }


}
