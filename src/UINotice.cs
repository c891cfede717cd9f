/*
 * Notice button: a click logs and calls UnityHelper.Unity_Notice, hovering shows whiteOutLineObj,
 * and CloseActive and OPenActive deactivate or activate this whole object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UINotice : MonoBehaviour, IEventSystemHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject whiteOutLineObj;
	// Use this for initialization
	void Start () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("显示公告内容");
        UnityHelper.Unity_Notice();
        
    }

    public void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }
    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
    public void CloseActive()
    {
        this.gameObject.SetActive(false);
    }
    public void OPenActive()
    {
        this.gameObject.SetActive(true);
    }
}
