/*
 * Wires the Button on this object so that each click plays the click sound and hands a localized
 * message, the texture tex and a time-based file name to the Share component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnShare : MonoBehaviour {

    public Texture2D tex;

	void Start () {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            string address = "#lasersim https://share.example/app"; 
            // Time.time in milliseconds with the dot removed, e.g. 12.3456 s gives "12345.6" and
            // then "img_123456".
            string filename = "img_" + (Time.time*1000).ToString().Replace(".", string.Empty);
            string text = Localization.inst.GetString("share") + " " + Localization.inst.GetString("appName") + " " + address;
            GetComponent<Share>().OnShareTextWithImage(text, tex, filename);
        });
	}
	
	void Update () {
		
	}
}
