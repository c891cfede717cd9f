/*
 * A clickable element that asks UGUIManager to open its single dialog type. When isDestorySelf is
 * set, it then fades itself out over half a second and destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class SingleOpenDialog : MonoBehaviour,IPointerClickHandler {

    public UGUIManager.DialogType singleType;
    public bool isDestorySelf = false;

    private CanvasGroup group;

    // Use this for initialization
    void Start () {
        group = GetComponent<CanvasGroup>();
        // Added when missing, so the fade on click always has a CanvasGroup to tween.
        if( group == null )
        {
            group = gameObject.AddComponent<CanvasGroup>();
        }
    }


    #region IPointerClickHandler implementation

    public void OnPointerClick (PointerEventData eventData)
    {
		UGUIManager.Instance.SingleOpenDialog (singleType);

        if(isDestorySelf)
        {
            group.DOFade(0f,0.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }

    }

    #endregion
}
