/*
 * Sets draw order once, at Start. For UI, a Canvas is added if missing and made to override
 * sorting with order on the UI layer. Otherwise every active child Renderer, including this
 * object's own, gets that order and layer.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

    public int order;
    public bool isUI = true;
	// Use this for initialization
	void Start () {
        if(isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
            canvas.sortingLayerName = "UI";
        }
        else
        {
            Renderer[] render = GetComponentsInChildren<Renderer>();
            foreach (Renderer item in render)
            {
                item.sortingOrder = order;
                item.sortingLayerName = "UI";
            }
        }

	}

}
