/*
 * Turns a laser body's beam image on or off with a sound, optionally swapping its sprite. It keeps
 * the flashlight in step: turning on lights the torch if the FL setting allows, and turning off
 * puts it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserBodyHandler : MonoBehaviour {

    public Image laser;
    public bool Activatebool;

    public void Activate(bool activateStatus, Sprite sp = null)
    {
        Activatebool = activateStatus;
        SoundController.Instance.Play(activateStatus ? "laser_on" : "laser_off");
        // A null sprite keeps the image's current sprite.
        if (sp != null) laser.sprite = sp;
        laser.gameObject.SetActive(activateStatus);

        if (activateStatus && !Laser.inst.Active && GlobalObserver.inst.FL)
            Laser.inst.FL_Start();

        if (!activateStatus && Laser.inst.Active)
            Laser.inst.FL_Stop();
    }

    void Update () {
		
	}
}
