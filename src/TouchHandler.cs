/*
 * Turns the laser on while the pointer is held, using the sprite that spcolor pairs with the
 * current color, and turns it off on release. A coroutine vibrates repeatedly during the press.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{ 
    public bool isTouch;
    /// <summary>
    /// The enumerator is kept because StopCoroutine needs the same instance that was started.
    /// </summary>
    IEnumerator vibro;
    public void OnPointerDown(PointerEventData eventData)
    {
        isTouch = true;
        // The sprite comes from the first spcolor entry whose col equals the current color.
        GameObserver.inst.actualLaserBody.Activate(true, GameObserver.inst.spcolor.FirstOrDefault(val => val.col == GameObserver.inst.actualColor).sp);
        StartCoroutine(vibro = vibroHandler());
    }

    /// <summary>
    /// Vibrates every 0.85 s while held; release stops the loop.
    /// </summary>
    IEnumerator vibroHandler()
    {
        while (isTouch)
        {
            Laser.inst.Vibrate();
            yield return new WaitForSeconds(0.85f);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isTouch = false; 
        GameObserver.inst.actualLaserBody.Activate(false, null);
        if (vibro != null)
            StopCoroutine(vibro);
    }

    void OnDisable()
    {
        // Ends the vibration loop if disabled mid-press.
        isTouch = false;
        if (vibro != null)
            StopCoroutine(vibro);
    }

}
