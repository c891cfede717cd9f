/*
 * Sets up one shop card from its ShopType in Awake: title, price, contents, picture and billing
 * item id. For some types it also greys the card out and labels it purchased when a saved
 * ownership flag is set. A click on an unowned card saves the item id and then either starts
 * billing or opens the buy dialog, depending on game id and SIM type. AllRefresh asks the shop
 * screen to rebuild its page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopMove : MonoBehaviour {

   



    public Text titleText;
    public Text contentText;

    public Text priceText;

    public Image centerImage;
    public Sprite[] AllImage;
    public static UIShopMove Instances;

    public string buyItemID;

    public ShopType type = ShopType.Default;
    void Awake()
    {
        PlayerPrefs.SetString("DialogType", "UIShopPanel");
         // This replaces any inspector value. The card needs a child at "Image(Title)/Price" with
         // a Text, or this throws before the type is read.
         priceText = transform.FindChild("Image(Title)/Price").GetComponent<Text>();
        Instances = this;
        // ShopType.Default matches no branch, so its texts, picture and buyItemID stay as set in
        // the inspector.
        if (type == ShopType.BeiBeiBiDui)
        {
            titleText.text = "贝贝币堆";
            priceText.text = "¥8";
            contentText.text = "X7500";
            // AllImage is indexed 0 to 7 by type, so it needs eight sprites to cover every card
            // type.
            centerImage.sprite = AllImage[0];
            buyItemID = "com.alvara.manuganu2.item1";
        }
        else if (type == ShopType.BeiBeiBiShan)
        {
            titleText.text = "贝贝币山";
            priceText.text = "¥15";
            contentText.text = "X16000";
            centerImage.sprite = AllImage[1];
            buyItemID = "com.alvara.manuganu2.item2";
        }
        else if (type == ShopType.AllRevivePoint)
        {
            titleText.text = "全部祭坛";
            contentText.text = "19元购买,购买后解锁全部关卡祭坛.";
            centerImage.sprite = AllImage[2];
            buyItemID = "com.alvara.manuganu2.item4";
            // Ownership of this card is a string flag under a different key from its item id.
            if (PlayerPrefs.GetString("AllleLevelAltar_Level_12") == "true")
            {
                MarkPurchased(4);
            }
        }
        else if (type == ShopType.ChangWan)
        {
            titleText.text = "畅玩大礼包";
            priceText.text = "¥29";
            contentText.text = "解锁关卡星星限制;\n6000贝贝币";
            centerImage.sprite = AllImage[3];
            buyItemID = "com.alvara.manuganu2.item6";
            if (PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true")
            {
                MarkPurchased(2);
            }
        }
        else if (type == ShopType.Family)
        {
            titleText.text = "全家福大礼包";
            priceText.text = "¥29";
            contentText.text = "永久性获得所有需要人民币购买的人物";
            centerImage.sprite = AllImage[4];
            buyItemID = "com.alvara.manuganu2.item8";
            // Owned either by its own string flag or when all three int flags item9, item10 and
            // item11 equal 1.
            if (PlayerPrefs.GetString("com.alvara.manuganu2.item8") == "true" || (PlayerPrefs.GetInt("com.alvara.manuganu2.item9") == 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item10") == 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item11") == 1))
            {
                MarkPurchased(3);
            }
        }
        else if (type == ShopType.NewPalyer)
        {
            titleText.text = "新手大礼包";
            priceText.text = "¥1";
            contentText.text = "10次人物试玩;\n1000贝贝币;\n5个复活卷轴";
            centerImage.sprite = AllImage[5];
            buyItemID = "com.alvara.manuganu2.item12";
            // Stored as an int here; either 1 or 2 counts as owned.
            if (PlayerPrefs.GetInt("com.alvara.manuganu2.item12") == 2 || PlayerPrefs.GetInt("com.alvara.manuganu2.item12") == 1)
            {
                MarkPurchased(1);
            }
        }
        else if (type == ShopType.DoubleBeiBeiBi)
        {
            titleText.text = "双倍贝贝币";
            priceText.text = "¥12";
            contentText.text = "双倍";
            centerImage.sprite = AllImage[6];
            buyItemID = "com.alvara.manuganu2.item13";
            if (PlayerPrefs.GetString("OpenAllDoubleCoin") == "true")
            {
                MarkPurchased(5);
            }
        }
        else if (type == ShopType.BeiBeiBiDai)
        {
            titleText.text = "贝贝币袋";
            priceText.text = "¥3";
            contentText.text = "X2500";
            centerImage.sprite = AllImage[7];
            buyItemID = "com.alvara.manuganu2.item17";
        }
    }
    
    public void ClickButton()
    {
        // The "已购买" label doubles as the owned check, so this test must change together with the
        // text set in MarkPurchased.
        if (_MyText.text == "已购买")
        {
            return;
        }
        Debug.Log("购买Id为：" + buyItemID);
        // Saved before routing, so the id is stored whichever branch runs.
        PlayerPrefs.SetString("buyItemID", buyItemID);
       
        // Game ids zy001 and zy002 bill directly and zy003 opens the buy dialog. Otherwise, SIM
        // type "CT" opens the dialog and all others bill directly.
        if (UnityHelper.Current_GameID == "zy001")
        {
            UnityHelper.Unity_Billing(buyItemID);
        }
        else if (UnityHelper.Current_GameID == "zy002")
        {
            UnityHelper.Unity_Billing(buyItemID);
        }
        else if (UnityHelper.Current_GameID == "zy003")
        {
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.ShopBuyPanel);
        }
        else if (UnityHelper.Current_SIMCardType == "CT")
        {
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.ShopBuyPanel);

        }
        else
        {
            UnityHelper.Unity_Billing(buyItemID);
        }
    }
    /// <summary>
    /// The argument is only logged. Every call greys the four images with NoColor and sets the
    /// "已购买" text that ClickButton checks.
    /// </summary>
    public void MarkPurchased(int type)
    {
        Debug.Log(type);
        _MyImage.material = NoColor;
        _MyTitle.material = NoColor;
        _MyConter.material = NoColor;
        _MyLogo.material = NoColor;
        _MyText.text = "已购买";
    }
    /// <summary>
    /// Material swapped onto the card's images to show it as purchased.
    /// </summary>
    public Material NoColor;
    /// <summary>
    /// Member order sets the underlying ints, so inserting a member shifts the values saved in
    /// scenes.
    /// </summary>
    public enum ShopType
    {
        //贝贝币袋
        BeiBeiBiDai,
        //贝贝币堆
        BeiBeiBiDui,
        //贝贝币山
        BeiBeiBiShan,
        //全部祭坛
        AllRevivePoint,
        //畅玩大礼包
        ChangWan,
        //全家福大礼包
        Family,
        //新手大礼包
        NewPalyer,
        //双倍贝贝币
        DoubleBeiBeiBi,
        Default
        
    }
    public void AllRefresh()
    {
        UIShop.instance.ClickRefresh();

    }
    /// <summary>
    /// Card parts that MarkPurchased restyles; _MyText also holds the owned label.
    /// </summary>
    public Image _MyImage;
    public Text _MyText;
    public Image _MyTitle;
    public Image _MyConter;
    public Image _MyLogo;
}
