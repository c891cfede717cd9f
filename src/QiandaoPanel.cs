/*
 * Runs a seven-day sign-in panel whose layout and rewards come from PlayerPrefs: each
 * ChildDataNDay string holds '|'-separated slot number, reward type and amount, and QianDaoDay
 * holds the index of today's slot. Awake fills reward counts and icons, then Start picks a layout
 * by the enable flag: SignIn leaves today's slot clickable and highlighted, SignInToRefresh marks
 * every slot up to today as done. Clicking a slot sends a web request, and a success reply grants
 * the reward for QianDaoDay, shows the success panel and disables that slot. All ChildData and
 * QianDaoDay values must parse as integers, or int.Parse throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MiniJSON;
using UnityEngine.UI;
public class QiandaoPanel : BaseDialog
{
	/// <summary> 签到服务器地址 </summary>
	private string URLSignIn = GameConfig.SignInUrl + "userid=" + GameConfig.GetIdentifier() + "&channel=" + UnityHelper.Current_GameID + "&gameid=Manuganu2&version=" + UnityHelper.strVersion;
    /// <summary>
    /// Static, so it keeps the last response text across panel instances.
    /// </summary>
    private static string ServerDatainfo = string.Empty;
    private string dateNow;
    private int index;//获取当前签到格子的脚标以此来判断
    public Image[] Icon_Check;//获取签到完成标记
    public Image[] Icon_Gift;//获取礼物图标
    public Text[] Rewards_Count;//使二级界面的prefab预制体显示奖励数量
    /// <summary>
    /// Rewards_ICO_Old holds one image per day slot; Rewards_ICO_New holds one template sprite per
    /// reward type, indexed by type minus one.
    /// </summary>
    public Image[] Rewards_ICO_Old;
    public Image[] Rewards_ICO_New;
    public Material NoColor;
    public GameObject Light;//获取光圈
    public GameObject NetTitle;
    public Text NetTitleText;
    public GameObject QiandaoChenggong;
    public Text QiandaoChenggongTip;
    public static QiandaoPanel instances;
    private int ServerDay;

    void Awake()
    {
        RewardsCount();
        RewardsIcon();
    }
	private void Start () 
	{
        // Any enable value other than "1" gives the read-only layout; "1" gives the layout with
        // today's slot clickable.
        if (PlayerPrefs.GetString("enable") != "1")
        {
            Debug.LogWarning("enable!=1");
            SignInToRefresh();
        }
        else
        {
            Debug.LogWarning("enable==1");
            SignIn();
        }
        
        // Places the panel at sibling index 4, which sets its draw order among the parent's other
        // children.
        transform.SetSiblingIndex(4);
	}
    public void RewardsIcon()
    {
        // Field 0 is the slot number (1 to 7) and field 1 the reward type; example: "3|2|5" gives
        // slot index 2 the sprite at template index 1.
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData1Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData1Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData2Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData2Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData3Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData3Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData4Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData4Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData5Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData5Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData6Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData6Day").Split('|')[1])));
        DistributionIcon(int.Parse((PlayerPrefs.GetString("ChildData7Day").Split('|')[0])), int.Parse((PlayerPrefs.GetString("ChildData7Day").Split('|')[1])));
    }//奖励服务器的出现的第几天进行奖励图片的排序显示 
    public void DistributionIcon(int day, int Type)//奖励顺序判断 
    {
        Rewards_ICO_Old[day - 1].sprite = Rewards_ICO_New[Type - 1].sprite;
    }
    public void RewardsCount()//显示表排数量
    {
        // Slots 0 to 5 show "x" plus field 2; slot 6 shows a fixed name for types 3 to 6 and the
        // amount for any other type.
        Rewards_Count[0].text = "x" + PlayerPrefs.GetString("ChildData1Day").Split('|')[2];
        Rewards_Count[1].text = "x" + PlayerPrefs.GetString("ChildData2Day").Split('|')[2];
        Rewards_Count[2].text = "x" + PlayerPrefs.GetString("ChildData3Day").Split('|')[2];
        Rewards_Count[3].text = "x" + PlayerPrefs.GetString("ChildData4Day").Split('|')[2];
        Rewards_Count[4].text = "x" + PlayerPrefs.GetString("ChildData5Day").Split('|')[2];
        Rewards_Count[5].text = "x" + PlayerPrefs.GetString("ChildData6Day").Split('|')[2];
        if (PlayerPrefs.GetString("ChildData7Day").Split('|')[1] == "3")
        {
            Rewards_Count[6].text = "马努卡";
        }
        else if (PlayerPrefs.GetString("ChildData7Day").Split('|')[1] == "4")
        {
            Rewards_Count[6].text = "马努祭祀";
        }
        else if (PlayerPrefs.GetString("ChildData7Day").Split('|')[1] == "5")
        {
            Rewards_Count[6].text = "马努壮";
        }
        else if (PlayerPrefs.GetString("ChildData7Day").Split('|')[1] == "6")
        {
            Rewards_Count[6].text = "娜妮露";
        }
        else
        {
            Rewards_Count[6].text = "x" + PlayerPrefs.GetString("ChildData7Day").Split('|')[2];
        }
    }
    /// <summary> 发送签到协议 </summary>
    IEnumerator SendSignInData()
    {
        // Waits for the reply; a transport error and a body containing the text "error" both show
        // the same failure notice.
        WWW www = new WWW(URLSignIn); 
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
            NetTitleText.text = "签到失败，请稍候重试";
            NetTitle.SetActive(true);
        }
        else
        {
            ServerDatainfo = www.text;
            if (ServerDatainfo.Contains("error"))
            {
                NetTitleText.text = "签到失败，请稍候重试";
                NetTitle.SetActive(true);
                Debug.Log(www.error);
            }
            else
            {
                ToSignInParseJson(ServerDatainfo);
                Debug.Log(www.text); 
            }
        }
    }
    private void ToSignInParseJson(string ServerDatainfo)
    {
        Dictionary<string, object> _ResultState;
        _ResultState = Json.Deserialize(ServerDatainfo) as Dictionary<string, object>;
        // Expects a JSON object with a success key; any value other than "1" returns without
        // changing anything.
        if (_ResultState["success"].ToString() == "1")
        {
            // The tick is shown only when the clicked slot is today's slot, but the reward below
            // always comes from QianDaoDay, not from the clicked index.
            if (index == int.Parse(PlayerPrefs.GetString("QianDaoDay")) )
            {
                Icon_Check[int.Parse(PlayerPrefs.GetString("QianDaoDay"))].transform.gameObject.SetActive(true);
            }
            RedPoint.instance.CloseRedPoint();
            Light.SetActive(false);
            // Runs before SignInButton.SuccessSignIn, so the reward and the tip text read
            // QianDaoDay as it stands before that call.
            IssueReward(int.Parse(PlayerPrefs.GetString("QianDaoDay")));
            SignInButton.SuccessSignIn();
            QiandaoChenggong.SetActive(true);
            // CloseButton runs 0.3 seconds later and disables the button of the slot at QianDaoDay
            // as read at that moment.
            Invoke("CloseButton", 0.3f);
            RedPoint.instance.Refresh();
        }
        else
        {
            return;
        }
    }
    public void IssueReward(int DayCount)//签到完成后的发奖励
    {
        // DayCount 0 to 6 picks ChildData1Day to ChildData7Day by key order and uses fields 1 and
        // 2; the slot field 0 is not read, and other values grant nothing.
        if (DayCount == 0)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData1Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData1Day").Split('|')[2])));
        }
        else if (DayCount == 1)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData2Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData2Day").Split('|')[2])));
        }
        else if (DayCount == 2)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData3Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData3Day").Split('|')[2])));
        }
        else if (DayCount == 3)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData4Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData4Day").Split('|')[2])));
        }
        else if (DayCount == 4)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData5Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData5Day").Split('|')[2])));
        }
        else if (DayCount == 5)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData6Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData6Day").Split('|')[2])));
        }
        else if (DayCount == 6)
        {
            TypeDistinguish(int.Parse((PlayerPrefs.GetString("ChildData7Day").Split('|')[1])), int.Parse((PlayerPrefs.GetString("ChildData7Day").Split('|')[2])));
        }
    }
    public void TypeDistinguish(int Type, int Amount)//判断签到发放何种道具
    {
        // Types 1 and 2 add Amount to a stored total; types 3 to 10 set a flag and report 1,
        // ignoring Amount; unknown types grant nothing and leave the tip text unchanged. Example:
        // type 1 with amount 500 on a stored 200 saves 700.
        switch (Type)
        {
            case 1:
                int score = PlayerPrefs.GetInt("totalBlueCoins", 0);
                PlayerPrefs.SetInt("totalBlueCoins", score + Amount);
                QiandaolchenggongTipSet(Amount, "贝贝币");
                break;
            case 2:
                int Rivive = PlayerPrefs.GetInt("FREE_GET_LIFE", 0);//复活卷
                PlayerPrefs.SetInt("FREE_GET_LIFE", Rivive + Amount);
                QiandaolchenggongTipSet(Amount, "复活卷轴");
                break;
            case 3:
                PlayerPrefs.SetInt("com.alvara.manuganu2.item14", 1);
                QiandaolchenggongTipSet(1, "马努卡");
                break;
            case 4:
                PlayerPrefs.SetInt("com.alvara.manuganu2.item9", 1);
                QiandaolchenggongTipSet(1, "马努祭祀");
                break;
            case 5:
                PlayerPrefs.SetInt("com.alvara.manuganu2.item10", 1);
                QiandaolchenggongTipSet(1, "马努壮");
                break;
            case 6:
                PlayerPrefs.SetInt("com.alvara.manuganu2.item11", 1);
                QiandaolchenggongTipSet(1, "娜妮露");
                break;
            case 7:
                NewSkin("com.alvara.manuganu2.item14.GoldSkin");
                QiandaolchenggongTipSet(1, "马努卡皮肤");
                break;
            case 8:
                NewSkin("com.alvara.manuganu2.item9.GoldSkin");
                QiandaolchenggongTipSet(1, "马努祭祀皮肤");
                break;
            case 9:
                NewSkin("com.alvara.manuganu2.item10.GoldSkin");
                QiandaolchenggongTipSet(1, "马努壮皮肤");
                break;
            case 10:
                NewSkin("com.alvara.manuganu2.item11.GoldSkin");
                QiandaolchenggongTipSet(1, "娜妮露皮肤");
                break;
        }
    }
    public void QiandaolchenggongTipSet(int Count, string Name){ 
        // Shows QianDaoDay plus one as the day number, so index 0 is reported as day 1.
        QiandaoChenggongTip.text = "您已完成第<Color='Yellow'>" + (int.Parse(PlayerPrefs.GetString("QianDaoDay")) + 1) + "</Color>天签到，恭喜获得<Color='Yellow'>" + Count + "</Color>个<Color='Yellow'>" + Name + "</Color>，快去奔跑吧~";
    }
    /// <summary>
    /// Static, so it touches no panel state; after setting the flag it copies RolesManager's
    /// current skin name into GameManager.inGameSelectSkin.
    /// </summary>
    public static void NewSkin(string paypoint)//发奖励皮肤
    {
        PlayerPrefs.SetInt(paypoint, 1);
        GameManager.inGameSelectSkin = RolesManager._instance.CurrentSkinName;
    }
    //进入如果未签到
    public void SignIn()//如果玩家并未签到，进行对应已经签到的栏目正常显示已签标记，
    {
        // Slots after today get the NoColor material and lose their buttons.
        for (int i = int.Parse(PlayerPrefs.GetString("QianDaoDay"))+1 ; i < Icon_Gift.Length; i++)
        {
            Icon_Gift[i].material = NoColor;
            Icon_Gift[i].transform.parent.gameObject.GetComponent<Image>().material = NoColor;
            Icon_Check[i].transform.parent.gameObject.GetComponent<Button>().enabled = false;
        }
        // Slots before today get their tick and lose their button; today's slot keeps its button
        // for the click.
        if (int.Parse(PlayerPrefs.GetString("QianDaoDay"))-1 >= 0)
        {
            for (int ChengguangNumber = int.Parse(PlayerPrefs.GetString("QianDaoDay"))-1; ChengguangNumber >= 0; ChengguangNumber--)
            {
                Icon_Check[ChengguangNumber].transform.gameObject.SetActive(true);
                Icon_Check[ChengguangNumber].transform.parent.gameObject.GetComponent<Button>().enabled = false;
            }
        }
        OpenLight();
    }
    public void SignInToRefresh()//如果进入显示天数超过­7天，显示7日签到慢签完成界面
    {
        // Loops over a fixed 7 slots, so Icon_Gift and Icon_Check need at least 7 entries; slots
        // up to and including today are ticked, later ones greyed, and every button is disabled.
        for (int i = 0; i < 7; i++)
        {
            if (i > int.Parse(PlayerPrefs.GetString("QianDaoDay")))
            {
                Icon_Gift[i].material = NoColor;
                Icon_Gift[i].transform.parent.gameObject.GetComponent<Image>().material = NoColor;
                Icon_Check[i].transform.parent.gameObject.GetComponent<Button>().enabled = false;
            }
            else
            {
                Icon_Check[i].transform.gameObject.SetActive(true);
                Icon_Check[i].transform.parent.gameObject.GetComponent<Button>().enabled = false;
            }
        }
        Light.SetActive(false);
    }
    void OpenLight()//管理礼物上的光圈
    {
        // Days 0 to 3 sit in a top row 308 units apart from x -455, later days in a lower row 347
        // units apart from x -347; example: QianDaoDay 2 gives (161, 90) and QianDaoDay 5 gives
        // (0, -227).
        if (int.Parse(PlayerPrefs.GetString("QianDaoDay")) < 4)
        {
            {
                Light.transform.localPosition = new Vector3(-455 + 308 * int.Parse(PlayerPrefs.GetString("QianDaoDay")), 90, 0);
            }
        }
        else
        {
            Light.transform.localPosition = new Vector3(-347 + 347 * (int.Parse(PlayerPrefs.GetString("QianDaoDay")) - 4), -227, 0);
        }
        // Fades the light's alpha to 0.3 and back every 0.8 seconds, looping without end (-1
        // loops, yoyo).
        Light.transform.GetComponent<Image>().DOFade(0.3f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);//设置透明度
    }
    public void ClickToCheck(GameObject Obj)
    {
        // The clicked object's name must be its 0-based slot index, or int.Parse throws.
        index = int.Parse(Obj.name);
        if (UnityHelper.IsNetWork())
        {
            StartCoroutine(SendSignInData() );
        }
        else
        {
            NetTitle.SetActive(true);
        }
    }
    public void CloseNetTitle()//关闭网络连接失败窗口
    {
        NetTitle.SetActive(false);
    }
    void CloseButton() { 
        Icon_Check[int.Parse(PlayerPrefs.GetString("QianDaoDay"))].transform.parent.gameObject.GetComponent<Button>().enabled = false;
    }
    public void CloseSelf()//关闭按钮
    {
        // Destroys the whole panel rather than hiding it, so reopening needs a new instance.
        Destroy(this.gameObject);
    }
}
