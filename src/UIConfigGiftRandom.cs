/*
 * Fills a gift-bag detail popup from the static UIGiftBagImage.imageRandomNum: each case from 0 to
 * 6 sets fixed description text, a sprite from randomImage and the image size.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfigGiftRandom : MonoBehaviour
{
    public Image leftImage;
    public Text contentText;
    public Sprite[] randomImage;
    private int imageNum;

    void Start()
    {
        // Read only in Start, which runs once per component, so re-enabling the popup after
        // CloseSelf keeps the earlier content even if the number has changed.
        imageNum = UIGiftBagImage.imageRandomNum;

        // Values outside 0 to 6 leave the text, sprite and size as they were set in the scene.
        switch (imageNum)
        {
            case 0:
                contentText.text = "新手大礼包 \n1元购买，购买后10次所有人物免费试玩机会，外加1000贝贝币和五张复活卷轴。";
                leftImage.sprite = randomImage[0];
                leftImage.rectTransform.sizeDelta = new Vector2(236, 251);
                break;
            case 1:
                contentText.text = "贝贝币山 \n15元购买，购买后获得16000贝贝币。";
                leftImage.sprite = randomImage[1];
                leftImage.rectTransform.sizeDelta = new Vector2(335, 138);
                break;
            case 2:
                contentText.text = "畅玩大礼包 \n29元购买，购买后永久性解锁所有关卡星星限制，6000贝贝币。";
                leftImage.sprite = randomImage[2];
                leftImage.rectTransform.sizeDelta = new Vector2(304, 269);
                break;
            case 3:
                contentText.text = "全家福大礼包 \n29元购买，购买后永久性获得所有需要人民币购买的人物使用权。";
                leftImage.sprite = randomImage[3];
                leftImage.rectTransform.sizeDelta = new Vector2(294, 274);
                break;
            case 4:
                contentText.text = "单关祭坛 \n2元购买，购买后经过本关的任何祭坛都自动开启。";
                leftImage.sprite = randomImage[4];
                leftImage.rectTransform.sizeDelta = new Vector2(265, 299);
                break;
            case 5:
                contentText.text = "所有祭坛 \n19元购买，购买后经过任何关的任何祭坛都自动开启。";
                leftImage.sprite = randomImage[5];
                leftImage.rectTransform.sizeDelta = new Vector2(307, 190);
                break;
            case 6:
                contentText.text = "0.1元购买1毛钱限量礼包后获得：\n 2000贝贝币。";
                // Case 6 reuses sprite 0 and the case 0 size, so randomImage needs only entries 0
                // to 5.
                leftImage.sprite = randomImage[0];
                leftImage.rectTransform.sizeDelta = new Vector2(236, 251);
                break;
        }
    }

    public void CloseSelf()
    {
        // Only deactivates the popup; the object and its content stay in place for the next
        // activation.
        this.gameObject.SetActive(false);
    }

   
}
