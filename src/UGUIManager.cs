/*
 * Opens, tracks and clears UI dialog prefabs under the scene's Canvas, moves the main-menu camera
 * according to which panel group is opened, and relays several static events to other scripts. At
 * startup it marks a fixed set of levels as unlocked and loads 40 level-select sprites. Half a
 * second after Start it runs once per process. On the MainMenu_0 scene with a network, it starts
 * three downloads that write server settings into PlayerPrefs. Offline, it fills any missing
 * setting keys with defaults. Level data is stored as one '|'-joined string that TargetNum parses
 * into a per-level star target, with a built-in table used when that string is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class UGUIManager : MonoBehaviour {
    /// <summary>
    /// Each value is matched against a prefab's BaseDialog.dialogType to choose what to
    /// instantiate. Only the types listed in TypeChange alter typeNum; any other type leaves the
    /// camera group as it was.
    /// </summary>
    public enum DialogType {
        GamePanel,
        StartPanel,
        EndPanel,
        GatePanel,          //关卡选择界面
        SettingPanel,
        SelectGatePanel,
        ExitPanel,
        ResetPanel,        //重置关卡奖励
        AboutGamePanel,     //关于游戏页面
        MaskCanvas,
        Max,
        ReLife,
        AboutMePanel,     //关于我界面
        BuyNewCharacterPanel,
        GateMove,
        RevivePanel, //复活界面
        ChangYouPanel, //场游界面
        ReviveBuyPanel, //复活弹窗界面
        ShopPanel,
        YiYuanTryRolePanel,   //0.1元体验角色
        noTimesTryRolePanel,   //收费课程次数内抽到没有解锁的角色
        RandomPackageDialog,    //游戏中的随机包裹界面
        RoleSkinDialog,         //购买角色皮肤界面
        ShopBuyPanel,       //购买道具动态效果框
        BuyNewCharacterForSkinDialog,//一个角色的皮肤全部解锁，将其剩余皮肤展示，使玩家可以购买
        FamilyGiftBagDialog,    //大家庭礼包界面
        TheAlterPanel,
        Billing360Panel,   //360支付界面
        SignInPanelTotal,       //签到+累计签到
        ClickMeAddOne,      //点我加一次
        APennyOfGiftBag,    //0.1元动态范围界面 

        MobilePhoneFunctionPanel,   //手机功能界面
        QiandaoPanel,       //仙剑签到界面
        UnlockLevelPanel,   //仙剑解锁关卡但是没有钱的情况下
        BuyRoleGuidePanel,
        VitGuidePanel,
        VitBuyPanel,
        VitGuideAnimalPanel,
        WelmeRiaPanel,
    }

    /// <summary>
    /// Assigned only at the end of Awake, after the unlock and sprite loops; a later instance
    /// overwrites it.
    /// </summary>
    public static UGUIManager Instance = null;
    /// <summary>
    /// Searched in order by dialogType. OpenDialog uses the first match, while SingleOpenDialog,
    /// SelectOpenDialog and OpenMask instantiate every match.
    /// </summary>
    public List<GameObject> mDialogsPrefabs = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> mDialogsList = new List<GameObject>();
    public LayerMask mainCameraLayer;
    public static bool OnTheAltar;

    public static bool isGame;//判断是否游戏中
    public List<Sprite> allGateList=new List<Sprite>();//所有关卡的Sprite


    [HideInInspector]
    public DialogType type;
    [HideInInspector]
    public int typeNum;
    

    #region SPlaformSwitchConfig服务端下载的开关配置
    /// <summary>
    /// Shared by all three download coroutines; WaitSleep reassigns it before starting each one.
    /// </summary>
    public string url;
    /// <summary>
    /// Because all three responses write here, it ends up holding whichever response arrived last.
    /// </summary>
    public string ServerDatainfo;
    /// <summary>
    /// Filled only on a successful switch download; Dictionary.Add throws if the same key is added
    /// twice.
    /// </summary>
    private Dictionary<string, object> DataInfo = new Dictionary<string, object>();
    /// <summary>
    /// Fallback switch values. For each key, the value is written only when the stored string is
    /// empty, both offline and when the server reports an error.
    /// </summary>
    private Dictionary<string, string> DefaultDataInfo = new Dictionary<string, string>()
    {
        { "1fenlibao","0"},
        { "3gelibao","1" },
        { "lingqu","1" },
        { "guanqialibao","6"},
        { "kaijulibao","2" },
        { "kaijulibaocishu","3" },
        { "dianhuahaoma","0" }
    };
    #endregion

    private Camera mainCam;
    private CameraMove moveCamera;
    /// <summary>
    /// GamePanel and PausePanel are raised from Clear; the other four are raised by the relay
    /// methods below.
    /// </summary>
    public static event System.Action GamePanel;
    public static event System.Action PausePanel;
    public static event System.Action OnChangeLanguageClicked;//切换语言消息
    public static event System.Action MoveGateChangYouPanel;//切换关卡&&场游界面消息事件
    public static event System.Action ShopBlueCoinChange;//商城中改变蓝币的数量
    public static event System.Action EndPanelButtonRefresh;//结算中按钮刷新


    void Awake()
    {
        //开启通过等级关卡判断是否解锁的功能

        for (int i = 1; i < 41; i++)
        {
            // Levels 1–3, 11–13, 21–23 and 31–33 are set unlocked on every launch; keys for other
            // levels are not touched, so their saved state is kept.
            switch (i)
            {
                case 1: case 2: case 3: case 11: case 12:
                case 13: case 21: case 22: case 23: case 31: case 32:
                case 33:
                    PlayerPrefs.SetInt("Level_" + i.ToString() + "_Unlock", 1); break;
                default: break;
            }
        }

        for (int i = 1; i < 41; i++)
        {
            // Resources.Load returns null for a missing sprite, and that null is still added, so
            // index i-1 always stays aligned with level i.
            var allGateImage = Resources.Load("SelectGateAllTextures/" + i, typeof(Sprite)) as Sprite;
            allGateList.Add(allGateImage);

        }

        Instance = this;
    }
    /// <summary>
    /// All three coroutines follow the same pattern: yield until the request finishes, log a
    /// transport error, treat any body that contains the substring "error" as a failure, and
    /// otherwise parse it.
    /// </summary>
    IEnumerator ToGetTheData()
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            ServerDatainfo = www.text;
            // Because this is a plain substring test, a valid JSON body that contains the word
            // anywhere is also skipped.
            if (ServerDatainfo.Contains("error"))
            {
                Debug.Log(www.text);
            }
            else
            {
                ToGetTheDataParseJson(ServerDatainfo);
                Debug.Log(www.text);
            }
        }

    }

    /// <summary>
    /// Same download pattern as ToGetTheData, with the body handed to the level-table parser.
    /// </summary>
    IEnumerator LevelConfiguration()
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            ServerDatainfo = www.text;
            if (ServerDatainfo.Contains("error"))
            {
                Debug.Log(www.text);
            }
            else
            {
                LevelConfigurationParseJson(ServerDatainfo);
                Debug.Log(www.text);
            }
        }
    }
    
    /// <summary>
    /// Same download pattern, with the body handed to the region-switch parser.
    /// </summary>
    IEnumerator ProvinceSwitchConfigUrl()
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            ServerDatainfo = www.text;
            if (ServerDatainfo.Contains("error"))
            {
                Debug.Log(www.text);
            }
            else
            {
                ProvinceSwitchConfigUrlParseJson(ServerDatainfo);
                Debug.Log(www.text);
            }
        }
    }

    /// <summary>
    /// The response's "err" field must exist. If it is not "0", stored values are kept and only
    /// empty keys get defaults. Otherwise every top-level pair, "err" included, is stored as a
    /// string; {"err":0,"lingqu":1} writes "err"="0" and "lingqu"="1".
    /// </summary>
    void ToGetTheDataParseJson(string ServerDatainfo)
    {
        var dict = Json.Deserialize(ServerDatainfo) as Dictionary<string, object>;
        if (dict["err"].ToString() != "0")
        {
            foreach (KeyValuePair<string, string> item in DefaultDataInfo)
            {
                // PlayerPrefs.GetString returns "" for a missing key, so the empty-string
                // comparison is what detects an absent key.
                if (PlayerPrefs.GetString(item.Key)!= string.Empty && PlayerPrefs.GetString(item.Key) != null)
                {
                    Debug.Log("走之前在网络中下载的数据1");
                }
                else
                {
                    Debug.Log("走游戏以前的默认开关数据");
                    PlayerPrefs.SetString(item.Key, item.Value);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<string, object> item in dict)
            {
                PlayerPrefs.SetString(item.Key, item.Value.ToString());
                DataInfo.Add(item.Key, item.Value);
            }
            Debug.Log("走当前在网络中下载的数据3");
        }
    }

    /// <summary>
    /// On a server error this only logs and leaves the stored table as it is. On success it expects
    /// a "points" list of level objects.
    /// </summary>
    void LevelConfigurationParseJson(string ServerDatainfo)
    {
        var dict = Json.Deserialize(ServerDatainfo) as Dictionary<string, object>;
        if (dict["err"].ToString() != "0")
        {
            if (PlayerPrefs.GetString("ServerLevelStar") == string.Empty && PlayerPrefs.GetString("ServerLevelStar") == null)
            {
                Debug.Log("走之前在网络中下载的数据2");
            }
            else
            {
                Debug.Log("走游戏以前的默认星星数据");
            }

        }
        else
        {
            List<object> readflag = dict["points"] as List<object>;
            PlayerPrefs.SetString("ServerLevelStar", string.Empty);
            // Exactly the first 40 entries are read; a list with fewer than 40 throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < 40; i++)
            {
                Dictionary<string, object> onejsonData = readflag[i] as Dictionary<string, object>;
                // Pairs are appended in the dictionary's enumeration order as key_value|. For
                // example, {k1:1,k2:0} then {k1:2,k2:1} give "k1_1|k2_0|k1_2|k2_1|".
                foreach (KeyValuePair<string, object> item in onejsonData)
                {
                    // Each download replaces the saved table; the reader takes the first 80 pieces.
                    PlayerPrefs.SetString("ServerLevelStar", PlayerPrefs.GetString("ServerLevelStar") + item.Key + "_" + item.Value + "|");
                }
            }
            Debug.Log("走当前在网络中下载的数据2");
        }
    }

    /// <summary>
    /// On error, RegionSwitch is set to "1" only if it is empty. The loop over the defaults repeats
    /// that same check once per entry, so only the first pass can write anything.
    /// </summary>
    void ProvinceSwitchConfigUrlParseJson(string ServerDatainfo)
    {
        var dict = Json.Deserialize(ServerDatainfo) as Dictionary<string, object>;
        if (dict["err"].ToString() != "0")
        {
            foreach (KeyValuePair<string, string> item in DefaultDataInfo)
            {
                if (PlayerPrefs.GetString("RegionSwitch") != string.Empty && PlayerPrefs.GetString("RegionSwitch") != null)
                {
                    Debug.Log("走之前在网络中下载的数据3");
                }
                else
                {
                    Debug.Log("走游戏以前的默认省份数据");
                    PlayerPrefs.SetString("RegionSwitch", "1");
                }
            }

        }
        else
        {
            foreach (KeyValuePair<string, object> item in dict)
            {
                // Each value overwrites the same key, so the stored region switch is whichever
                // top-level value is enumerated last.
                PlayerPrefs.SetString("RegionSwitch", item.Value.ToString());
            }
            Debug.Log("走当前在网络中下载的数据3");
        }
    }

    /// <summary>
    /// Static, so it keeps its value while the application runs, even if this component is
    /// destroyed and recreated with a scene load.
    /// </summary>
    static int Count;//只让这个协程执行一次
    IEnumerator WaitSleep()
    {
        // Waits half a second before checking the network or reading and writing any settings.
        yield return new WaitForSeconds(0.5f);

        if (Count == 0)
        {
            if (UnityHelper.IsNetWork())
            {
                if (Application.loadedLevelName == "MainMenu_0")
                {
                    // The switch request carries the channel ID and the device type as query
                    // parameters.
                    url = GameConfig.gameUIUrl + "channel=" + UnityHelper.Current_GameID + "&deviceType=Android";
                    Debug.Log("gameUIUrl:" + url);
                    // StartCoroutine runs the coroutine up to its first yield, which comes after
                    // new WWW(url), so reassigning url on the next lines does not change requests
                    // already started. The three requests then complete in any order.
                    StartCoroutine(ToGetTheData());

                    url = GameConfig.LevelConfigUrl;
                    Debug.Log(url);
                    StartCoroutine(LevelConfiguration());

                    url = GameConfig.ProvinceSwitchConfigUrl;
                    Debug.Log(url);
                    StartCoroutine(ProvinceSwitchConfigUrl());
                }
            }
            else
            {
                // Offline seeding mirrors the server-error path: each default is written only
                // where the stored value is empty.
                foreach (KeyValuePair<string, string> item in DefaultDataInfo)
                {
                    if (PlayerPrefs.GetString(item.Key) != string.Empty && PlayerPrefs.GetString(item.Key) != null)
                    {
                        Debug.Log("走之前游戏PlayerPrefs.GetString(item.Key)开关数据");
                    }
                    else
                    {
                        PlayerPrefs.SetString(item.Key, item.Value);
                        Debug.Log("走游戏以前的默认开关数据");
                    }
                }

                // The level table is only checked and logged here. If it is empty, TargetNum falls
                // back to its built-in table.
                if (PlayerPrefs.GetString("ServerLevelStar") != string.Empty && PlayerPrefs.GetString("ServerLevelStar") != null)
                {
                    Debug.Log("走游戏PlayerPrefs.GetString(ServerLevelStar)关卡数据");
                }
                else
                {
                    Debug.Log("走游戏的默认关卡数据");
                }

                if (PlayerPrefs.GetString("RegionSwitch") != string.Empty && PlayerPrefs.GetString("RegionSwitch") != null)
                {
                    Debug.Log("走游戏PlayerPrefs.GetString(RegionSwitch)开关数据");
                }
                else
                {
                    PlayerPrefs.SetString("RegionSwitch", "1");
                    Debug.Log("走之前的默认开关数据");
                }
            }
            // Incremented even when online but not on MainMenu_0, so in that case no download
            // happens for the rest of the process.
            Count++;
        }

    }

    /// <summary>
    /// Camera.main must exist here; otherwise the culling-mask line throws. The cached camera is
    /// reused by CameraMove.
    /// </summary>
    void Start() {
        StartCoroutine(WaitSleep());
        mainCam = Camera.main;
        mainCam.cullingMask = mainCameraLayer;
        TimeCounter._canCountDown = false;
    }

    /// <summary>
    /// 打开UI对话框
    /// </summary>
    /// <param name="dlgType">Dlg type.</param>
    public void OpenDialog(DialogType dlgType,bool isEscape = false)
    {
        // Set before Clear runs, so Clear branches on the incoming dialog type.
        type = dlgType;
        // Passing isEscape true skips TypeChange, so typeNum keeps its previous group and
        // CameraMove repeats the move for that group.
        if (isEscape == false)//判断是否是escape状态
        { 
            TypeChange(type); 
        }
        if(Application.loadedLevelName =="MainMenu_0"){
            CameraMove();
        }
        
        // Tracked panels are removed before the new one is instantiated, so normally only one
        // tracked panel exists.
        Clear();       //清除之前的创建的面板
           
        for (int i = 0;i < mDialogsPrefabs.Count; i++)
        {
            
            GameObject objDlg = mDialogsPrefabs[i];
            // Every non-null prefab must carry a BaseDialog, or GetComponent returns null and this
            // line throws.
            if (objDlg != null && objDlg.GetComponent<BaseDialog>().dialogType == dlgType)
            {
                GameObject obj = DialogOpen(objDlg);
                // Tracked so that the next OpenDialog or Clear removes it.
                mDialogsList.Add(obj);
                break;
            }
        }
    }
    /// <summary>
    /// 单独不放入缓存区打开新面板
    /// </summary>
    /// <param name="dlgType">Dlg type.</param>
    public void SingleOpenDialog(DialogType dlgType)
    {
        // Panels opened here are not tracked in mDialogsList and are not removed by Clear. Every
        // matching prefab is instantiated and moved to the top of the draw order.
        if (Application.loadedLevelName == "MainMenu_0"
            && (DialogType.ShopPanel == dlgType || DialogType.SelectGatePanel == dlgType))
        {
            // The flag is cleared only for the shop and level-select panels on the main menu.
            RedPoint.swit = false;//根据开关来判断
        }

        for (int i = 0; i < mDialogsPrefabs.Count; i++)
        {
            GameObject objDlg = mDialogsPrefabs[i];
            if (objDlg != null && objDlg.GetComponent<BaseDialog>().dialogType == dlgType)
            {
                GameObject obj = DialogOpen(objDlg);
                obj.transform.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// 购买角色时进行选择
    /// </summary>
    /// <param name="type"></param>
    /// <param name="buyType"></param>
    public void SelectOpenDialog(DialogType type,string buyType)
    {
        // Instantiates each matching prefab on top, like SingleOpenDialog but without the RedPoint
        // change; the result is not tracked.
        for (int i = 0; i < mDialogsPrefabs.Count; i++)
        {
            GameObject objDlg = mDialogsPrefabs[i];
            if (objDlg != null && objDlg.GetComponent<BaseDialog>().dialogType == type)
            {
                GameObject obj = DialogOpen(objDlg);
                obj.transform.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    ///打开相应的界面
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private GameObject DialogOpen(GameObject obj)
    {
        GameObject t_Create = (GameObject)GameObject.Instantiate(obj);
        RectTransform t_Rect = t_Create.GetComponent<RectTransform>();
        // Requires an active object named Canvas in the scene; the search runs on every call.
        t_Rect.SetParent(GameObject.Find("Canvas").transform);
        t_Rect.sizeDelta = new Vector2(0, 0);
        // SetParent keeps the world scale by default, which can change the local scale under a
        // scaled canvas, so scale is reset to one afterwards.
        t_Create.transform.localScale = Vector3.one;
        return t_Create;
    }

    /// <summary>
    /// 打开过渡动画
    /// </summary>
    /// <param name="dlgType">Dlg type.</param>
    /// <param name="rotateDir">If set to <c>true</c> rotate dir.</param>
    public void OpenMask(DialogType dlgType, bool rotateDir)
    {
        // Masks are instantiated without a parent and are not tracked, and every matching prefab
        // must carry a MaskCanvas component.
        for (int i = 0; i < mDialogsPrefabs.Count; i++)
        {
            GameObject objDlg = mDialogsPrefabs[i];
            if (objDlg != null && objDlg.GetComponent<BaseDialog>().dialogType == dlgType)
            {
                GameObject mask = (GameObject)GameObject.Instantiate(objDlg);
                mask.GetComponent<MaskCanvas>().rotateDirection = rotateDir;

            }
        }
    }
    /// <summary>
    /// 切换语言消息事件
    /// </summary>
    public void ChangeLanguage()
    {
        // Invoking an event that has no subscribers throws, hence the null test; the three relays
        // below use the same guard.
        if (OnChangeLanguageClicked != null)
        {
            OnChangeLanguageClicked();
        }
    }

    /// <summary>
    /// 切换关卡界面与场游界面事件
    /// </summary>
    public void GateMoveEvent()
    {
        if (MoveGateChangYouPanel != null)
        {
            MoveGateChangYouPanel();
        }
    }

    /// <summary>
    /// 商城中改变蓝币数量
    /// </summary>
    public void BlueCoinNumChange()
    {
        if (ShopBlueCoinChange != null)
        {
            ShopBlueCoinChange();
        }
    }
    /// <summary>
    /// 结算界面中按钮刷新
    /// </summary>
    public void EndPanelButtonEvent()
    {
        if (EndPanelButtonRefresh != null)
        {
            EndPanelButtonRefresh();
        }
    }

    /// <summary>
    /// 清除所有的对话框和面板
    /// </summary>
    public void Clear() {
        // Runs once per tracked, non-null entry. For EndPanel it raises GamePanel and destroys
        // nothing here. For GamePanel it raises PausePanel if subscribed, else GamePanel, and
        // destroys only when neither has subscribers. So two tracked panels and one PausePanel
        // subscriber raise PausePanel twice.
        for (int i = 0; i < mDialogsList.Count; i++)
        {
            GameObject obj = mDialogsList[i];
            // Unity's overloaded equality makes destroyed objects compare equal to null, so
            // entries already destroyed elsewhere are skipped.
            if (obj != null)
            {

                if (type == DialogType.EndPanel)
                {
                    if (GamePanel != null)
                    {
                        GamePanel();
                    }
                }
                else if (type == DialogType.GamePanel)
                {

                    if (PausePanel != null)
                    {
                        PausePanel();
                    }
                    else if (GamePanel != null)
                    {
                        GamePanel();
                    }

                    else
                    {
                        BaseDialog bd = obj.GetComponent<BaseDialog>();
                        if (bd != null)
                        {
                            bd.DestoryObj();
                        }
                        else
                        {
                            GameObject.Destroy(obj);
                        }
                    }


                }
                else
                {
                    BaseDialog bd = obj.GetComponent<BaseDialog>();
                    if (bd != null)
                    {
                        bd.DestoryObj();
                    }
                    else
                    {
                        GameObject.Destroy(obj);
                    }
                }
            }
        }
        // The list is emptied in every case, so entries kept alive by the event branches are no
        // longer tracked.
        mDialogsList.Clear();
    }

    public void TopClear()
    {
        // Destroys the newest tracked panel only when more than one is tracked. The entry stays in
        // the list, and Clear later skips it once it compares equal to null.
        int num = mDialogsList.Count;
        if (num > 1)
        {
            GameObject.Destroy(mDialogsList[num - 1]);
        }
    }

    /// <summary>
    /// 界面种类改变
    /// </summary>
    private void TypeChange(DialogType typeChange)
    {
        // Types not listed here leave typeNum unchanged.
        switch (typeChange)
        {
            case DialogType.StartPanel:
                typeNum = 0;
                break;
            case DialogType.GatePanel:
            case DialogType.SettingPanel:
            case DialogType.ExitPanel:
            case DialogType.ShopPanel:
                typeNum = 1;
                break;
            case DialogType.SelectGatePanel:
            case DialogType.ResetPanel:
            case DialogType.AboutGamePanel:
            case DialogType.AboutMePanel:
                typeNum = 2;
                break;
        }
    }
    /// <summary>
    /// 镜头移动
    /// </summary>
    private void CameraMove() {
        // The main camera must carry a CameraMove component. Group 0 calls Move(2,0), group 1
        // calls Move(0,1) and group 2 calls Move(1,2).
        moveCamera = mainCam.transform.GetComponent<CameraMove>();
        switch (typeNum)
        {
            case 1:
                moveCamera.Move(0, 1);
                break;
            case 2:
                moveCamera.Move(1, 2);
                break;
            case 3:
                moveCamera.Move(1, 0);
                break;
            case 4:
                moveCamera.Move(2, 1);
                break;
            case 0:
                moveCamera.Move(2, 0);
                break;
        }

    }
    public void FinishCountdown()
    {

        // Restores normal time flow and clears the pause flag on the GameManager singleton.
        Time.timeScale = 1;
        UnitySingleton<GameManager>.Instance.gameHasPaused = false;
    }

    public int TargetLevelStarsNum(int num)
    {
        // When this stored string is exactly "true", every level's target is 0.
        var item6 = PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true";
        if (item6)
        {
            return 0;
        }

        return TargetNum(num);
    }


    int TargetNum(int tNum)
    {
        int target = 0;
        // The split also runs when the string is empty, but its result is used only in the
        // non-empty branch.
        var s = PlayerPrefs.GetString("ServerLevelStar").Split('|');
        if (PlayerPrefs.GetString("ServerLevelStar") != string.Empty)
        {
            // Level n reads piece s[2n-1] and parses the text after its first underscore. For
            // level 2 with "k1_1|k2_0|k1_2|k2_1|", that is s[3]="k2_1", giving 1. Each level must
            // have contributed exactly two pieces, and a key containing an underscore makes the
            // parse read the wrong text.
            switch (tNum)
            {
                case 1: target = int.Parse(s[0 * 2 + 1].Split('_')[1]); break;
                case 2: target = int.Parse(s[1 * 2 + 1].Split('_')[1]); break;
                case 3: target = int.Parse(s[2 * 2 + 1].Split('_')[1]); break;
                case 4: target = int.Parse(s[3 * 2 + 1].Split('_')[1]); break;
                case 5: target = int.Parse(s[4 * 2 + 1].Split('_')[1]); break;
                case 6: target = int.Parse(s[5 * 2 + 1].Split('_')[1]); break;
                case 7: target = int.Parse(s[6 * 2 + 1].Split('_')[1]); break;
                case 8: target = int.Parse(s[7 * 2 + 1].Split('_')[1]); break;
                case 9: target = int.Parse(s[8 * 2 + 1].Split('_')[1]); break;
                case 10: target = int.Parse(s[9 * 2 + 1].Split('_')[1]); break;

                case 11: target = int.Parse(s[10 * 2 + 1].Split('_')[1]); break;
                case 12: target = int.Parse(s[11 * 2 + 1].Split('_')[1]); break;
                case 13: target = int.Parse(s[12 * 2 + 1].Split('_')[1]); break;
                case 14: target = int.Parse(s[13 * 2 + 1].Split('_')[1]); break;
                case 15: target = int.Parse(s[14 * 2 + 1].Split('_')[1]); break;
                case 16: target = int.Parse(s[15 * 2 + 1].Split('_')[1]); break;
                case 17: target = int.Parse(s[16 * 2 + 1].Split('_')[1]); break;
                case 18: target = int.Parse(s[17 * 2 + 1].Split('_')[1]); break;
                case 19: target = int.Parse(s[18 * 2 + 1].Split('_')[1]); break;
                case 20: target = int.Parse(s[19 * 2 + 1].Split('_')[1]); break;

                case 21: target = int.Parse(s[20 * 2 + 1].Split('_')[1]); break;
                case 22: target = int.Parse(s[21 * 2 + 1].Split('_')[1]); break;
                case 23: target = int.Parse(s[22 * 2 + 1].Split('_')[1]); break;
                case 24: target = int.Parse(s[23 * 2 + 1].Split('_')[1]); break;
                case 25: target = int.Parse(s[24 * 2 + 1].Split('_')[1]); break;
                case 26: target = int.Parse(s[25 * 2 + 1].Split('_')[1]); break;
                case 27: target = int.Parse(s[26 * 2 + 1].Split('_')[1]); break;
                case 28: target = int.Parse(s[27 * 2 + 1].Split('_')[1]); break;
                case 29: target = int.Parse(s[28 * 2 + 1].Split('_')[1]); break;
                case 30: target = int.Parse(s[29 * 2 + 1].Split('_')[1]); break;

                case 31: target = int.Parse(s[30 * 2 + 1].Split('_')[1]); break;
                case 32: target = int.Parse(s[31 * 2 + 1].Split('_')[1]); break;
                case 33: target = int.Parse(s[32 * 2 + 1].Split('_')[1]); break;
                case 34: target = int.Parse(s[33 * 2 + 1].Split('_')[1]); break;
                case 35: target = int.Parse(s[34 * 2 + 1].Split('_')[1]); break;
                case 36: target = int.Parse(s[35 * 2 + 1].Split('_')[1]); break;
                case 37: target = int.Parse(s[36 * 2 + 1].Split('_')[1]); break;
                case 38: target = int.Parse(s[37 * 2 + 1].Split('_')[1]); break;
                case 39: target = int.Parse(s[38 * 2 + 1].Split('_')[1]); break;
                case 40: target = int.Parse(s[39 * 2 + 1].Split('_')[1]); break;
                    
            }
        }
        else
        {
            // Built-in targets increase with the level: level 1 gives 0, level 12 gives 12 and
            // level 40 gives 117.
            switch (tNum)
            {
                case 1: target = 0; break;
                case 2: target = 1; break;
                case 3: target = 2; break;
                case 4: target = 3; break;
                case 5: target = 4; break;
                case 6: target = 5; break;
                case 7: target = 6; break;
                case 8: target = 7; break;
                case 9: target = 8; break;
                case 10: target = 9; break;

                case 11: target = 10; break;
                case 12: target = 12; break;
                case 13: target = 14; break;
                case 14: target = 16; break;
                case 15: target = 18; break;
                case 16: target = 20; break;
                case 17: target = 23; break;
                case 18: target = 26; break;
                case 19: target = 29; break;
                case 20: target = 35; break;

                case 21: target = 41; break;
                case 22: target = 47; break;
                case 23: target = 53; break;
                case 24: target = 59; break;
                case 25: target = 65; break;
                case 26: target = 68; break;
                case 27: target = 71; break;
                case 28: target = 74; break;
                case 29: target = 77; break;
                case 30: target = 80; break;

                case 31: target = 84; break;
                case 32: target = 88; break;
                case 33: target = 92; break;
                case 34: target = 96; break;
                case 35: target = 101; break;
                case 36: target = 105; break;
                case 37: target = 108; break;
                case 38: target = 111; break;
                case 39: target = 114; break;
                case 40: target = 117; break;
            }
        }
        // A tNum outside 1–40 matches no case in either table and returns 0.
        return target;
    }
}
