/*
 * Keeps cross-scene settings in the plain static GlobalObserver and scene state in GameObserver.
 * On Awake every non-null laser body in moreLasers is hidden and the one at index bearNumber
 * becomes actualLaserBody; Start shows that body again and applies actualColor. SetActualColor
 * stores the colour and asks each ToogleColor in listToogle to refresh itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GlobalObserver {
    public static GlobalObserver inst = new GlobalObserver();
    public int bearNumber;
    public bool vibration = true;
    public bool FL = true;
}

[System.Serializable]
public class ColorSprite
{
    public ColorLaser col;
    public Sprite sp;
}

public class GameObserver : MonoBehaviour {

    public static GameObserver inst;

    public LaserBodyHandler actualLaserBody;
    public List<LaserBodyHandler> moreLasers;

    public List<ToogleColor> listToogle;
    [SerializeField]
    public List<ColorSprite> spcolor;

    private void Awake()
    {
        inst = this;

        foreach (var la in moreLasers.Where(la => la!= null))
        {
            la.gameObject.SetActive(false);
        }

        // bearNumber is set by Selector.Loadgame before this scene loads, and it must be a valid
        // index into moreLasers.
        actualLaserBody = moreLasers[GlobalObserver.inst.bearNumber];

    }

    public ColorLaser actualColor = ColorLaser.none;
    

    void Start () {
      actualLaserBody.gameObject.SetActive(true);
     
        SetActualColor(actualColor);
    }

    public void SetActualColor(ColorLaser color)
    {
        actualColor = color;

        foreach (var item in listToogle)
        {
            item.checkActualColorAndChangeStatus();
        }
    }
}
