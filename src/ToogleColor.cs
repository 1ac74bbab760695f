/*
 * A laser color button that can be locked. Its lock state is stored in PlayerPrefs under the
 * GameObject's name, and its look changes with the lock and with the currently selected color.
 * When released it either selects its color or, if it is locked, opens a popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum ColorLaser
{
    purple,
    red,
    green,
    blue,
    none
}
public class ToogleColor : MonoBehaviour, IPointerUpHandler
{
    public ColorLaser myColor;
    public Sprite On;
    public Sprite Off;
    public bool isActive;
    public bool isLock;
    public bool lockObserv;
    public void Start()
    {
        Unlocker();
    }
    public void checkActualColorAndChangeStatus()
    {
        // Only the button matching GameObserver's current color counts as active.
        isActive = myColor == GameObserver.inst.actualColor;
        GetComponent<Image>().color = isActive || lockObserv ? Color.white : Color.gray;
    }
    public void Unlocker()
    {
        if (PlayerPrefs.HasKey(gameObject.name))
        {
            // A stored 0 means locked and 1 means unlocked; the first run saves the inspector's
            // isLock under the same scheme.
            isLock = PlayerPrefs.GetInt(gameObject.name) == 0;
        }
        else
            PlayerPrefs.SetInt(gameObject.name, isLock == false ? 1 : 0);


        lockObserv = isLock;
        // Unlocked buttons show On and locked ones show Off; locked buttons stay white instead of
        // turning gray.
        GetComponent<Image>().sprite = lockObserv == false ? On : Off;
        GetComponent<Image>().color = isActive || lockObserv ? Color.white : Color.gray;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.Instance.Play("click");

        if (lockObserv)
        {
            // Locked buttons pass their object name to the popup and do not change the color.
            popup.inst.Init(gameObject.name);
            return;
        }
        GameObserver.inst.SetActualColor(myColor);
    }
}
