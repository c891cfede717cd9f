/*
 * Labels the attached Text at start as Receive or Buy, based on the game ID and two stored
 * PlayerPrefs flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReciveButtonPlatform : MonoBehaviour {
	private Text receiveButton;
	public ButtonType type;

	public enum  ButtonType{
		SingleButton,
		AllButton
	}
	// Use this for initialization
	void Start () {
		receiveButton = GetComponent<Text>();
		// Games zy001, zy002 and zy003 always show Buy.
		if(UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003"){
			string lingqu = PlayerPrefs.GetString ("lingqu");
			// An unset key reads as an empty string, so a missing flag counts as 1.
			if(lingqu == string.Empty || lingqu == null){
				lingqu = "1";
			}
					
			string RegionSwitch = PlayerPrefs.GetString("RegionSwitch");
			if(RegionSwitch == string.Empty || RegionSwitch == null){
				RegionSwitch = "1";
			}
					
					
			// Receive is shown only when both lingqu and RegionSwitch are 1.
			if (lingqu == "1" && RegionSwitch == "1" && UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003") {
				receiveButton.text = UILocalization.instance.Get ("Button/Receive");
			} else {
				receiveButton.text = UILocalization.instance.Get ("Button/Buy");
			}
		}else{
				receiveButton.text = UILocalization.instance.Get ("Button/Buy");
		}
	}
}
