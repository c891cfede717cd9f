/*
 * Sets the attached Text's font size at start from the current language: 55 for zh_cn and 45 for
 * any other.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFontSize : MonoBehaviour
{
	private Text textSelf;
	// Use this for initialization
	void Start ()
	{
		textSelf = GetComponent<Text> ();
		if (textSelf == null) {
			Debug.LogError ("No Font!!!");
			return;
		}

		if (UILocalization.instance.currentLanguage == "zh_cn"){
			textSelf.fontSize = 55;
		}else{
			textSelf.fontSize = 45;
		}
				
	}
	

}
