/*
 * Picks the logo sprite at start: chineseLogo for zh_cn and englishLogo for every other language.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LogoChange : MonoBehaviour {
	public	Sprite chineseLogo;
	public	Sprite englishLogo;

	// Use this for initialization
	void Start () {
		Image img = GetComponent<Image> ();
		if (UILocalization.instance.currentLanguage == "zh_cn"){
			img.sprite = chineseLogo;
		}else{
			img.sprite = englishLogo;
		}
	}
}
