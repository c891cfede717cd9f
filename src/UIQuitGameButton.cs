/*
 * Logs and quits the application when the button is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIQuitGameButton : MonoBehaviour, IPointerClickHandler {

    void Start () {

	}
	

    public void OnPointerClick(PointerEventData data)
    {
        Logger.Log("Quit The Game");
        Application.Quit();
    }
}
