/*
 * A settings button that toggles one of two global flags, chosen by isVibartion: vibration, or FL,
 * which drives the laser's FL mode. The button sprite shows the flag's state, both at Start and
 * after each click. Toggling FL also starts or stops the laser's FL mode to match whether the
 * laser body is active.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class VabrationStatObserv : MonoBehaviour
{
    public Sprite on;
    public Sprite off;
    public bool isVibartion;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            if (isVibartion)
            {
                GlobalObserver.inst.vibration = !GlobalObserver.inst.vibration;
                GetComponent<Image>().sprite = GlobalObserver.inst.vibration ? on : off;
            }
            else
            {
                GlobalObserver.inst.FL = !GlobalObserver.inst.FL;
                GetComponent<Image>().sprite = GlobalObserver.inst.FL ? on : off;
                // FL mode starts only while the laser body is active, FL is on and FL mode is not
                // already running.
                if (GameObserver.inst.actualLaserBody.Activatebool && !Laser.inst.Active && GlobalObserver.inst.FL)
                {
                    Laser.inst.FL_Start();
                }
                // Stops FL mode that is running while the laser body is inactive.
                if (!GameObserver.inst.actualLaserBody.Activatebool && Laser.inst.Active)
                {
                    Laser.inst.FL_Stop();
                }

                // Turning FL off stops FL mode even while the laser body is active.
                if(!GlobalObserver.inst.FL && Laser.inst.Active)
                {
                    Laser.inst.FL_Stop();
                }
            }
        });

        // Sets the initial sprite from the saved flag, since the click listener only updates it
        // after a click.
        if (isVibartion)
            GetComponent<Image>().sprite = GlobalObserver.inst.vibration ? on : off;
        else
            GetComponent<Image>().sprite = GlobalObserver.inst.FL ? on : off;

    }
}
