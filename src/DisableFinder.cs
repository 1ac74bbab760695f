using System.Collections;
using UnityEngine;

/// <summary>
/// Added by CamMainClass to its target object: runs the camera's frame loop as a coroutine, one
/// loop at a time, and hands the object's disable and enable and the application's pause on to
/// the camera.
/// </summary>
public class DisableFinder : MonoBehaviour {

    CamMainClass cam;
    IEnumerator loop;

    public void init(CamMainClass camMain)
    {
        cam = camMain;
    }

    public void BridgetoMonoAndStartCoro(IEnumerator routine)
    {
        BridgetoMonoAndStopCoro();
        loop = routine;
        StartCoroutine(loop);
    }

    public void BridgetoMonoAndStopCoro()
    {
        if (loop != null)
            StopCoroutine(loop);
        loop = null;
    }

    void OnDisable()
    {
        if (cam != null)
            cam.Disable();
    }

    // Also sent when the component is added, before init; then there is no camera yet.
    void OnEnable()
    {
        if (cam != null)
            cam.Enable();
    }

    void OnApplicationPause(bool isPause)
    {
        if (cam != null)
            cam.pause(isPause);
    }
}
