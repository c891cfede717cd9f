/*
 * Swaps the attached Image's sprite from tex in response to UI calls: pause open and close, music
 * and sound toggles, and language cycling.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ChangeImage : MonoBehaviour
{
	public Sprite[] tex;
	public GameObject pauseObj;
	private Image spriteSelf;

	private bool isMusicOn;	//音乐
	private bool isSoundOn;	//声音
	private int languageNum;	//语言

	// Use this for initialization
	void Start ()
	{
		spriteSelf = GetComponent<Image> ();
	}
	
	public void Pause ()
	{
		spriteSelf.sprite = tex [0];
		pauseObj.SetActive (true);
	}

	public void PauseClose ()
	{
		spriteSelf.sprite = tex [1];
		pauseObj.SetActive (false);
	}

	public void ChangeMusic ()
	{
		// Both flags start false, so the first call switches music on and shows tex[0].
		isMusicOn = !isMusicOn;
		if (isMusicOn) {
			spriteSelf.sprite = tex [0];
		} else {
			spriteSelf.sprite = tex [1];
		}
	}

	public void ChangeSound ()
	{
		isSoundOn = !isSoundOn;
		if (isSoundOn) {
			spriteSelf.sprite = tex [0];
		} else {
			spriteSelf.sprite = tex [1];
		}
	}

	public void ChangeLanguage ()
	{
		// For zh_cn the index is forced to 1, so the increment makes it 2, and it wraps to 0 when
		// tex holds two sprites.
		if (UILocalization.instance.currentLanguage == "zh_cn") {
			languageNum = 1;
		} 
		languageNum++;
		if (languageNum >= tex.Length) {
			languageNum = 0;
		}
		spriteSelf.sprite = tex [languageNum];

		// The chosen sprite's name decides which language is applied; any other name leaves the
		// language unchanged.
		if(spriteSelf.sprite.name == "English"){
			UILocalization.instance.ChangeLanguage("English");
		}
		if(spriteSelf.sprite.name == "China"){
			UILocalization.instance.ChangeLanguage("zh_cn");
		}
		UGUIManager.Instance.ChangeLanguage();
		
	}

}
