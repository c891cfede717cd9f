/*
 * Shows the about-game button only when the channel ID equals "zy003", otherwise hides it.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {

	public GameObject AboutGameButton;
	void Start () {
		if(UnityHelper.Current_ChannelID == "zy003")
		{
			AboutGameButton.SetActive(true);
		}else{
			AboutGameButton.SetActive(false);
		}
	}
	
	void Update () {
		
	}
	

}
