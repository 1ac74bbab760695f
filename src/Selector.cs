/*
 * Makes a level-choice tile whose locked state is kept in a PlayerPrefs entry keyed by its
 * GameObject name. Start reads or seeds that entry through Unlocker and shows the lock image when
 * locked. Releasing a pointer on the tile opens the popup for that name if it is locked; otherwise
 * it stores numberBag in GlobalObserver and loads scene 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Selector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool     isLock;
    public int      numberBag;
    public bool     lockObserv;
    private Image   img;
    public Image    lockImage;

    void Start()
    {
        img = GetComponent<Image>();
        Unlocker();
    }


    public void Unlocker()
    {
        
        if (PlayerPrefs.HasKey(this.gameObject.name))
        {
            var data = PlayerPrefs.GetInt(this.gameObject.name);
            // A stored 0 means locked, and any other value, such as the 1 written after an ad,
            // means unlocked.
            isLock = data == 0;
        }
        else
        {
            // On first run the Inspector isLock default is written, so later launches use the
            // stored value instead.
            PlayerPrefs.SetInt(this.gameObject.name, isLock ? 0 : 1);
        }

        lockObserv = isLock;
        lockImage.gameObject.SetActive(isLock);
    }

    void Update()
    {

    }

    public void Loadgame(int chooseBag)
    {
        GlobalObserver.inst.bearNumber = chooseBag;
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        AdMobController.Instance.SceneLoading();
    }


    #region Implementation of IPointerDownHandler

    public void OnPointerDown(PointerEventData eventData)
    {
      
    }

    #endregion

    #region Implementation of IPointerUpHandler

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.Instance.Play("click");
        if (lockObserv)
        {
            // A locked tile stops here after passing its name to the popup, so the scene is not
            // loaded.
            popup.inst.Init(this.gameObject.name);

            return;
        }

        Loadgame(numberBag);
    }



    #endregion
}
