/*
 * Page indicator dot. When UIShop broadcasts a page number, the dot whose pointNum matches shows
 * changeImage[1], and every other enabled dot shows changeImage[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopSelectPoint : MonoBehaviour {
    public int pointNum;
    public Sprite[] changeImage;

    UnityEngine.UI.Image selfImage;
    void Start () {
        selfImage = GetComponent<Image>();
    }

    void OnEnable()
    {
        UIShop.BottomPointSelect += ChangePointImage;
    }
    void OnDisable()
    {
        UIShop.BottomPointSelect -= ChangePointImage;
    }

    void ChangePointImage(int scrollNum)
    {
        if (pointNum == scrollNum)
        {
            GetComponent<Image>().sprite=changeImage[1];
        }
        else
        {
            GetComponent<Image>().sprite = changeImage[0];
        }
    }

}
