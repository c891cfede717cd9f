/*
 * At start, shows a language sprite taken from the sibling ChangeImage's tex array, and shows
 * aboutBtn only when the SIM card type is CT.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LanguagBImage : MonoBehaviour {

	private Image Languageimg;
	public	 GameObject aboutBtn;
	// Use this for initialization
	void Start () {
		Languageimg = gameObject.GetComponent<Image> ();
		if (UILocalization.instance.currentLanguage == "zh_cn"){
			// zh_cn uses tex[1] and English uses tex[0]; any other language leaves the sprite
			// unchanged.
			Languageimg.sprite = gameObject.GetComponent<ChangeImage> ().tex [1] ;
		}
		if(UILocalization.instance.currentLanguage == "English"){
			Languageimg.sprite = gameObject.GetComponent<ChangeImage> ().tex [0];
		}
		ClickChangeLanguage ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ClickChangeLanguage(){
		if (UnityHelper.Current_SIMCardType == "CT"){
			aboutBtn.SetActive(true);
		}else{
			aboutBtn.SetActive(false);
		}

	}
}
