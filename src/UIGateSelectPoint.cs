/*
 * Page indicator dot: while enabled it listens to ScrollGate.BottomPointSelect and shows
 * changeImage[1] when the selected page equals pointNum, otherwise changeImage[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGateSelectPoint : MonoBehaviour {
    public int pointNum;
    public Sprite[] changeImage;

    private Image selfImage;
    
	// Use this for initialization
	void Start () 
    {
        selfImage = GetComponent<Image>();
	}

    void OnEnable()
    {
        ScrollGate.BottomPointSelect += ChangePointImage;
    }

    void OnDisable()
    {
        ScrollGate.BottomPointSelect -= ChangePointImage;
    }

    private void ChangePointImage(int scrollNum)
    {
        if (pointNum == scrollNum)
        {
            // Looks the Image up on each call instead of using selfImage, which Start sets only
            // after OnEnable has subscribed.
            GetComponent<Image>().sprite = changeImage[1];
        }
        else
        {
            GetComponent<Image>().sprite = changeImage[0];
        }
    }
}
