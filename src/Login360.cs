/*
 * Starts the login through UnityHelper.Unity_Login whenever this UI element receives a pointer
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class Login360 : MonoBehaviour,IPointerClickHandler {

	// Use this for initialization
	void Start () {
		
	}

	public void OnPointerClick(PointerEventData eventData) {
			UnityHelper.Unity_Login();
	}
		

}
