/*
 * A click on this element calls UnityHelper.Unity_MoreGame, and hovering shows whiteOutLineObj
 * until the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMoreGame : MonoBehaviour, IEventSystemHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject whiteOutLineObj;
    
	// Use this for initialization
	void Start () {
	
	}
	
    public void OnPointerClick(PointerEventData eventData)
    {
        UnityHelper.Unity_MoreGame();
    }

    public  void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }
    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
}
