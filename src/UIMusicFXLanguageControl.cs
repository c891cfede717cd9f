/*
 * Base for the settings toggles: it shows whiteOutLineObj while the pointer is over the element
 * and holds imageChange, the icon that subclasses dim or brighten.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIMusicFXLanguageControl : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject whiteOutLineObj;
    public Image imageChange;

    // Use this for initialization
    void Start()
    {

    }

    public void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }
    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
}
