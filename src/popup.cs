using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ad offer for a locked body or colour: Yes shows a rewarded ad that unlocks the object named
/// in Init; close only hides the panel.
/// </summary>
public class popup : MonoBehaviour {

    public static popup inst;

    public GameObject panel;
    public Text description;
    public Text yesText;
    public Button yes;
    public Button close;

    private string unlockObject;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        yes.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            panel.SetActive(false);
            ShowUnityAd.inst.ShowAd(unlockObject);
        });
        close.onClick.AddListener(() => panel.SetActive(false));
    }

    /// <summary>
    /// name is the GameObject name, which is also the PlayerPrefs key to unlock.
    /// </summary>
    public void Init(string name)
    {
        unlockObject = name;
        description.text = Localization.inst.GetString("ShowAdDesc");
        yesText.text = Localization.inst.GetString("do");
        panel.SetActive(true);
    }
}
