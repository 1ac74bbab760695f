/*
 * Sets up the main menu: it keeps the screen awake and asks for camera permission. It wires three
 * buttons, each playing a click: one loads scene 1 and notifies the ad controller, one opens a
 * store search, and one opens the privacy policy URL. Escape quits the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuControll : MonoBehaviour {

    public Button _Do;
    public Button _More;
    public Button _PrivPolice;

    /// <summary>
    /// Public, so a value set in the Inspector replaces this default.
    /// </summary>
    public string URL_PrivatePolice =  "this is URL on Priv police";

    void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.RequestUserAuthorization(UserAuthorization.WebCam);
        _Do.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            AdMobController.Instance.SceneLoading();
        });

        _More.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL("market://search?q=pub:Sample+Studio");
        });

        _PrivPolice.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL(URL_PrivatePolice);
        });
    }
	
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        { Application.Quit(); }
    }
}
