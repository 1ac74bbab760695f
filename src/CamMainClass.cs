/*
 * Shows a device camera feed on a UI object and keeps it upright and correctly proportioned.
 * CreateCam prepares the RawImage, AspectRatioFitter and RectTransform on the object and attaches
 * a DisableFinder, which runs this plain class's coroutines. generateCamTexture lists the cameras,
 * records which facings exist, picks a device for the requested facing and swaps in a new
 * WebCamTexture. FrameLoop then runs every frame and copies the texture's rotation, mirroring and
 * aspect ratio onto the UI. Disable, Enable and pause start and stop the texture and the loop, and
 * ChangeCam switches facing only when both facings exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public enum CamStat
{
    back,
    front
}

public enum AvalibleCam
{
    none,
    back,
    front,
    full
}

public class CamMainClass 
{
    public CamStat Status;
    public WebCamTexture generetedTextures;
    WebCamDevice[] _devices;
    /// <summary>
    /// Maps device name to isFrontFacing and is rebuilt on each camera switch.
    /// </summary>
    public Dictionary<string, bool> Devices = new Dictionary<string, bool>();
    /// <summary>
    /// Stays at its default, none, until generateCamTexture runs, so ChangeCam does nothing before
    /// CreateCam.
    /// </summary>
    public AvalibleCam AvalibleCamers;
    public int targetFPS = 30;

    RawImage rawImg;
    RectTransform rect;
    AspectRatioFitter ARF;

    public float width { get { return Screen.width; } }
    public float height { get { return Screen.height; } }
    DisableFinder BridgeMono;

    public void CreateCam(CamStat status,GameObject obj)
    {
        // Order matters: rawImg, rect and BridgeMono must be set before generateCamTexture uses
        // them and starts the loop.
        Setparam(obj);
        if (!obj.GetComponent<DisableFinder>())
        {
            obj.AddComponent<DisableFinder>();
        }
        BridgeMono = obj.GetComponent<DisableFinder>();
        BridgeMono.init(this);
        generateCamTexture(status);

    }
    public void Setparam(GameObject obj)
    {
        if (!obj.GetComponent<RawImage>())
        {
            obj.AddComponent<RawImage>();
        }
        // Each component is added only when missing, so calling this again reuses the existing
        // ones.
        rawImg = obj.GetComponent<RawImage>();
        if (!obj.GetComponent<AspectRatioFitter>())
        {
            obj.AddComponent<AspectRatioFitter>();
        }
        ARF = obj.GetComponent<AspectRatioFitter>();
        rect = obj.GetComponent<RectTransform>();
    }

    public void Disable()
    {
        if (generetedTextures != null)
            generetedTextures.Stop();
        runFrameLoop(false);
    }

    public void Enable()
    {
        if (generetedTextures != null)
            generetedTextures.Play();
        runFrameLoop(true);
    }
    public void ChangeCam(CamStat stat)
    {
        // With only back or only front cameras there is nothing to switch to, so the request is
        // ignored.
        if (AvalibleCamers != AvalibleCam.full)
            return;
        generateCamTexture(stat);
    }
    public void pause(bool isPause)
    {
        if (generetedTextures == null)
            return;
        if (isPause)
        {
            // Pausing sets a fixed ±90° tilt that depends on the facing, and resuming applies the
            // opposite sign; once the texture plays, FrameLoop overwrites this rotation every
            // frame.
            if (Status == CamStat.back)
                rect.localEulerAngles = new Vector3(0, 0, -90);
            else
                rect.localEulerAngles = new Vector3(0, 0, 90);
            generetedTextures.Stop();
        }
        else
        {
            if (Status == CamStat.back)
                rect.localEulerAngles = new Vector3(0, 0, 90);
            else
                rect.localEulerAngles = new Vector3(0, 0, -90);
            if (generetedTextures.isPlaying == false)
                generetedTextures.Play();
        }
                
    }
    void generateCamTexture(CamStat status)
    {
        Devices.Clear();
        _devices = WebCamTexture.devices;
        foreach (WebCamDevice item in _devices)
        {
            // Device names are used as keys, so Add throws if two devices report the same name.
            Devices.Add(item.name, item.isFrontFacing);
        }

        // Example: one rear and one front camera gives full, and a lone rear camera gives back.
        if (Devices.ContainsValue(true) && Devices.ContainsValue(false))
        {
            AvalibleCamers = AvalibleCam.full;
        }
        else if (Devices.ContainsValue(false))
        {
            AvalibleCamers = AvalibleCam.back;
        }
        else if (Devices.ContainsValue(true))
        {
            AvalibleCamers = AvalibleCam.front;
        }
        else
        {
            AvalibleCamers = AvalibleCam.none;
        }

        if (AvalibleCamers == AvalibleCam.none)
        {
            Debug.LogError("Don't find camers and return null");
            return;
        }
        Debug.Log(AvalibleCamers.ToString());
        string camDevice;
        if (status == CamStat.back)
        {
            if (AvalibleCamers == AvalibleCam.back || AvalibleCamers == AvalibleCam.full)
                camDevice = Devices.FirstOrDefault(d => d.Value == false).Key;
            else
                camDevice = Devices.FirstOrDefault(d => d.Value == true).Key;
        }
        else
        {
            if (AvalibleCamers == AvalibleCam.front || AvalibleCamers == AvalibleCam.full)
                camDevice = Devices.FirstOrDefault(d => d.Value == true).Key;
            else
            {
                // A front request with only rear cameras returns here and leaves any current
                // texture running.
                Debug.LogError("Error step 2. Don't find camers and return null");
                return;
            }
        }
        Debug.Log(camDevice);
        Status = status;
        // Screen size is only a requested resolution; the camera may deliver another, which
        // FrameLoop reads back.
        WebCamTexture newTexture = new WebCamTexture(camDevice, (int)width, (int)height, targetFPS);

        // The old texture is stopped before the new one plays: most devices open one camera at a
        // time.
        rawImg.material.mainTexture = newTexture;
        if(generetedTextures !=null)
        {
            generetedTextures.Stop();
            generetedTextures = null;
        }
        newTexture.Play();
        generetedTextures = newTexture;
        // A new loop is started after each switch so the UI follows the new texture.
        runFrameLoop(true);
    }

    void runFrameLoop(bool status)
    {
        Debug.Log("StartCoro");
        // Before CreateCam there is no bridge, so starting or stopping the loop is skipped.
        if(BridgeMono !=null)
        {
            if (status)
                BridgeMono.BridgetoMonoAndStartCoro(FrameLoop());
            else
                BridgeMono.BridgetoMonoAndStopCoro();
        }
    }

    IEnumerator FrameLoop()
    {
        while (true)
        {
            if (generetedTextures != null)
            {
                if (generetedTextures.isPlaying)
                {
                    // Counter-rotates by the reported angle; for example 90 with vertical
                    // mirroring gives -90 + 180 = 90.
                    var rotation = -generetedTextures.videoRotationAngle;


                    var isVert = generetedTextures.videoVerticallyMirrored;


                    if (isVert == true)
                    {
                        rotation += 180;
                    }

                    rect.localEulerAngles = new Vector3(0, 0, rotation);

                    // Uses the delivered resolution, e.g. 1280 / 720 ≈ 1.78, so the fitter keeps
                    // the picture from stretching.
                    ARF.aspectRatio = (float)generetedTextures.width / generetedTextures.height;

                    
                    // Full white leaves the camera image untinted.
                    rawImg.color = Color.white;

                    if (isVert == true)
                    {
                        rawImg.uvRect = new Rect(1, 0, -1, 1);  // means flip on vertical axis
                    }
                    else
                    {
                        rawImg.uvRect = new Rect(0, 0, 1, 1);

                    }
                }
            }

            // One adjustment per frame, after rendering, until runFrameLoop(false) stops the
            // coroutine.
            yield return new WaitForEndOfFrame();
        }
    }


}
