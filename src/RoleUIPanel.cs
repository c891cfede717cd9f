/*
 * Drives the character selection screen. Each role handler records the chosen index, enlarges that
 * button, asks RolesManager to switch role when it differs, saves the name under ModelName and
 * plays a click sound. Role changes and purchase, gift and sign-in events all lead to
 * ChangeBuyButton. For roles not yet owned it shows the buy button with a trial or buy label; for
 * owned roles it shows the shapeshift and start buttons. BuyCurrentRoleClick sends a purchase to
 * the trial dialog, a blue coin exchange, a store billing call or a fallback dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 人物UI面板
/// </summary>
public class RoleUIPanel : MonoBehaviour {
    /// <summary>
    /// Indexed by the role enum cast to int, so its order must follow the enum's values.
    /// </summary>
    public GameObject[] _modelList;//角色列表

    public Button btnBuy;//购买按钮
    public Button btnShapeshifting;//变身按钮
    public GameObject startButtonBuy;//购买房间按钮
    public GameObject startButtonOld;//进入房间按钮
    public GameObject signInButton;//单个签到按钮
    public GameObject allSignInButton;//累计签到按钮
    /// <summary>
    /// Start replaces this with the Text child of btnBuy, so any value assigned in the inspector is
    /// discarded.
    /// </summary>
    public Text btnText;//文本
    public Text signText;//签到文本

    /// <summary>
    /// Index 0 name, 1 skill, 2 lives container, 3 description, 4 price; ChangeRoleInfo and RefreshPriceText write
    /// these fixed slots, so at least five entries are required.
    /// </summary>
    public Text[] _RoleParamtxt;
    public Button btnFreeskin;
    public Button btnGoldskin;
    /// <summary>
    /// Position in _buttonList of the enlarged role button; the select handlers set it to 0 through
    /// 5 for Player1 through Player6.
    /// </summary>
    private int btnSelectIndex;
    public Image ShengMingImg;
    public Scrollbar _scrollbar;

    public Button[] _buttonList;



    /// <summary>
    /// SelectSkin sets this from the current skin only to choose which skin click to call, and that
    /// click then overwrites it.
    /// </summary>
    private bool isFreeSkin = true;
    public GameObject okPanel;
    private Camera camMain;

    /// <summary>
    /// True after roles 3 to 6 are chosen (through SetContent) and false after role 2; OpenOKPanel
    /// reads it to choose a dialog. Choosing role 1 keeps the previous value.
    /// </summary>
    private bool signInOrAddOne;


    /// <summary>
    /// Assigned in Start, so it refers to the most recently started panel and is null before any
    /// panel starts.
    /// </summary>
    public static RoleUIPanel instances;
    public Text shiwanSurplus;
    public GameObject surplusObj;

    // Use this for initialization
    void Start() {
        instances = this;
        btnText = btnBuy.transform.FindChild("Text").GetComponent<Text>();
        InitRoleAndSkin();

        //关闭按钮
        signInButton.SetActive(false);
        allSignInButton.SetActive(false);


        // A true result from CheckLockPlayerModel is treated as owned, so the start button for an
        // existing room shows. Otherwise the buy-room button shows only while no trial uses
        // remain.
        if (RolesManager._instance.CheckLockPlayerModel(RolesManager._instance.CurrentRole) == true)//如果测试解锁状态
        {
            startButtonOld.SetActive(true);
            startButtonBuy.SetActive(false);
        }
        else
        {
            if (UnityHelper.Instance.TryRoleCount == 0)
            {
                startButtonOld.SetActive(false);
                startButtonBuy.SetActive(true);
            }
            else
            {
                startButtonOld.SetActive(true);
                startButtonBuy.SetActive(false);
            }
        }

    }

    void Changerole() {
        // On every third checkpoint level above zero (3, 6, 9 and so on), forces a role whose
        // purchase flag is not yet 1. It tries role 3, then role 2, then a coin flip between roles
        // 4 and 5.
        int d = PlayerPrefs.GetInt("CheckPointLevel");
        if (d % 3 == 0 && d != 0) {
            if (PlayerPrefs.GetInt("com.alvara.manuganu2.item9") != 1) {
                SelectRole3();
                return;
            }
            if (PlayerPrefs.GetInt("com.alvara.manuganu2.item14") != 1) {
                SelectRole2();
                return;
            }

            // Random.Range with integers excludes the upper bound, giving 1 to 99, so a <= 50
            // picks role 4 in 50 of 99 cases. If the picked role's flag is already 1, nothing
            // changes.
            int a = UnityEngine.Random.Range(1, 100);
            if (a <= 50) {
                if (PlayerPrefs.GetInt("com.alvara.manuganu2.item10") != 1) {
                    SelectRole4();
                }
            }
            else {
                if (PlayerPrefs.GetInt("com.alvara.manuganu2.item11") != 1) {
                    SelectRole5();
                }
            }
        }

    }

    void OnEnable() 
    {
        //订阅事件
        UnityHelper.OnBuyCharacterSuccess += OnBuyCharacterSuccess;
        // RefreshPriceText is subscribed alongside OnBuyCharacterSuccess so the price text switches to owned
        // after a purchase; both must be removed again in OnDisable.
        UnityHelper.OnBuyCharacterSuccess += RefreshPriceText;
        UnityHelper.OnBuyBlueCoinsCharacterSuccess += OnBuyCharacterSuccess;
        UnityHelper.OnBuyBlueCoinsCharacterSuccess += RefreshPriceText;
        UnityHelper.OnBuyNewPlayerGiftSuccess += OnBuyYiYuanTryRoleGiftSuccess;

        RolesManager.OnChangeRoleEvent += OnAfterChangeRole;

        UnityHelper.OnBuyFamilyGiftSuccess += ChangeBuyButton;
        // A successful sign-in reuses OnBuyCharacterSuccess, so it refreshes the buy button the
        // same way a purchase does.
        SignInButton.OnSuccessSignIn += OnBuyCharacterSuccess;
    }

    void OnDisable() 
    {
        UnityHelper.OnBuyBlueCoinsCharacterSuccess -= OnBuyCharacterSuccess;
        UnityHelper.OnBuyCharacterSuccess -= RefreshPriceText;
        UnityHelper.OnBuyCharacterSuccess -= OnBuyCharacterSuccess;
        UnityHelper.OnBuyBlueCoinsCharacterSuccess -= RefreshPriceText;
        UnityHelper.OnBuyNewPlayerGiftSuccess -= OnBuyYiYuanTryRoleGiftSuccess;
        UnityHelper.OnBuyFamilyGiftSuccess -= ChangeBuyButton;
        RolesManager.OnChangeRoleEvent -= OnAfterChangeRole;

        //注销事件
        SignInButton.OnSuccessSignIn -= OnBuyCharacterSuccess;
    }

    /// <summary>
    /// 初始化角色皮肤
    /// </summary>
    private void InitRoleAndSkin() 
    {
        RolesManager.EnumPlayerRoleModelType current = RolesManager._instance.CurrentRole;

        // The matching select handler scales the button and sets the sign text. Its inner
        // ChangeRole does nothing, because the role is already current, so the lines after the
        // switch apply the model and info text directly.
        switch (current) 
        {
            case RolesManager.EnumPlayerRoleModelType.Player1:
                this.SelectRole1(); break;
            case RolesManager.EnumPlayerRoleModelType.Player2:
                this.SelectRole2(); break;
            case RolesManager.EnumPlayerRoleModelType.Player3:
                this.SelectRole3(); break;
            case RolesManager.EnumPlayerRoleModelType.Player4:
                this.SelectRole4(); break;
            case RolesManager.EnumPlayerRoleModelType.Player5:
                this.SelectRole5(); break;
            case RolesManager.EnumPlayerRoleModelType.Player6:
                this.SelectRole6(); break;


            default:
                break;
        }


        // Runs even when the default case matched no handler, using the enum's integer value as
        // the _modelList index.
        RolesManager._instance.ChangeRole(current, _modelList[(int)current]);
        btnSelectIndex = (int)current;
        ChangeBtnImage();

        ChangeRoleInfo();
    }


    public void OnAfterChangeRole() 
    {
        ChangeBuyButton();
    }


    public void OnBuyCharacterSuccess() 
    {
        ChangeBuyButton();
    }

    public void OnBuyYiYuanTryRoleGiftSuccess() 
    {
        ChangeBuyButton();
    }

    #region 角色选择

    /// <summary>
    /// 选择人物
    /// </summary> 
    public void SelectRole1() 
    {
        //Unity_EventStatistics：事件统计
        UnityHelper.Unity_EventStatistics("点击人物马努加努头像的次数");
        btnSelectIndex = 0;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player1);
        PlayerPrefs.SetString("ModelName", "Player1");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }
    public void SelectRole2() 
    {
        //Unity_EventStatistics：事件统计
        UnityHelper.Unity_EventStatistics("点击人物马努卡头像的次数");
        signText.text = "免费获取";//选择角色为免费时，显示转态
        signInOrAddOne = false;

        btnSelectIndex = 1;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player2);
        // Called after ChangeRole so that its Player2 check sees the newly selected role; on a
        // match it hides the sign-in button and moves btnBuy to (0, 12).
        Select2();
        PlayerPrefs.SetString("ModelName", "Player2");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }
    public void Select2() 
    {
        if (RolesManager._instance.CurrentRole.ToString() == "Player2")
        {
            signInButton.SetActive(false);
            btnBuy.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.00f, 12.00f, 0.00f);
        }
    }

    public void SelectRole3() 
    {
        //Unity_EventStatistics：事件统计
        UnityHelper.Unity_EventStatistics("点击人物马努祭师头像的次数");
        SetContent();
        btnSelectIndex = 2;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player3);
        PlayerPrefs.SetString("ModelName", "Player3");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    public void SelectRole4() 
    {
        //Unity_EventStatistics：事件统计
        UnityHelper.Unity_EventStatistics("点击人物马努壮头像的次数");
        SetContent();
        btnSelectIndex = 3;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player4);
        PlayerPrefs.SetString("ModelName", "Player4");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    public void SelectRole5() 
    {
        //Unity_EventStatistics：事件统计
        UnityHelper.Unity_EventStatistics("点击人物娜妮露头像的次数");
        SetContent();
        btnSelectIndex = 4;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player5);
        PlayerPrefs.SetString("ModelName", "Player5");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    public void SelectRole6() 
    {
        SetContent();
        btnSelectIndex = 5;
        ChangeBtnImage();
        ChangeRole(RolesManager.EnumPlayerRoleModelType.Player6);
        PlayerPrefs.SetString("ModelName", "Player6");//人物选择的名字
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();

    }

    /// <summary>
    /// 设置文本花销
    /// </summary>
    void SetContent() 
    {
        // Shared by roles 3 to 6: sets the sign text and makes OpenOKPanel open the total sign-in
        // dialog.
        signText.text = "视频赠送";
        signInOrAddOne = true;
    }


    /// <summary>
    /// 改变角色图片大小
    /// </summary>
    void ChangeBtnImage() 
    {
        // Scales only the button at btnSelectIndex to 1.3 and resets the rest to 1, so _buttonList
        // must follow the role order 0 to 5.
        for (int i = 0; i < _buttonList.Length; i++)
        {
            if (i == btnSelectIndex)
            {
                _buttonList[i].transform.localScale = new Vector3(1.3f, 1.3f, 1);
            }
            else
            {
                _buttonList[i].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// 改变角色
    /// </summary>
    /// <param name="obj"></param>
    void ChangeRole(RolesManager.EnumPlayerRoleModelType obj) 
    {
        // When the role is unchanged, the model, buy button and info text stay as they are; only
        // the caller's scaling, ModelName and sound take effect.
        if (obj != RolesManager._instance.CurrentRole)//如果角色改变，更改角色
        {
            RolesManager._instance.ChangeRole(obj, _modelList[(int)obj]);
            ChangeBuyButton();//改变按钮显示内容
            ChangeRoleInfo();

        }
    }

    #endregion


    /// <summary>
    /// 更改角色信息
    /// </summary>
    private void ChangeRoleInfo() 
    {
        // Slots 0, 1, 3 and 4 hold text; slot 2 only hosts the container for the life icons below.
        _RoleParamtxt[0].text = "名字：<Color='Yellow'>" + RolesManager._instance.currentModelInfo.Name + "</Color>";

        _RoleParamtxt[1].text = "技能：" + RolesManager._instance.currentModelInfo.skill;

        _RoleParamtxt[3].text = "描述：" + RolesManager._instance.currentModelInfo.description;

        // Same price logic as RefreshPriceText: shows the price while CheckLockPlayerModel is
        // false, otherwise the owned label.
        if (RolesManager._instance.CheckLockPlayerModel(RolesManager._instance.CurrentRole) == false)
        {
            _RoleParamtxt[4].text = "价格：<Color=#00FF00>" + RolesManager._instance.currentModelInfo.money + "</Color>";
        }
        else 
        {
            _RoleParamtxt[4].text = "价格：<Color=#00FF00>已拥有</Color>";
        }

        //人物命数
        GameObject _lifeGameobj = _RoleParamtxt[2].transform.GetChild(0).gameObject;

        // The container is the first child of slot 2's text, and its old icons are destroyed
        // first. Destroy takes effect at the end of the frame, so childCount stays the same while
        // this loop runs.
        if (_lifeGameobj != null)
        {
            for (int i = 0; i < _lifeGameobj.transform.childCount; i++)
            {
                Destroy(_lifeGameobj.transform.GetChild(i).gameObject);
            }
        }

        // Adds one icon per life, parented without keeping world position and scaled to half size;
        // a LifeCount of 3 gives three icons, and 0 or less gives none.
        for (int i = 0; i < RolesManager._instance.currentModelInfo.LifeCount; i++) // 实例化人物生命值数
        {
            GameObject _obj;
            if (_lifeGameobj != null)
            {
                _obj = Instantiate(ShengMingImg.gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                _obj.transform.SetParent(_lifeGameobj.transform, false);
                _obj.GetComponent<RectTransform>().transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }

        }
    }

    /// <summary>
    /// 价格
    /// </summary>
    public void RefreshPriceText() 
    {
        // Updates only the price slot; it is subscribed to both purchase events so the label
        // switches to owned once a purchase completes.
        if (RolesManager._instance.CheckLockPlayerModel(RolesManager._instance.CurrentRole) == false)
        {
            _RoleParamtxt[4].text = "价格：<Color=#00FF00>" + RolesManager._instance.currentModelInfo.money + "</Color>";
        }
        else 
        {
            _RoleParamtxt[4].text = "价格：<Color=#00FF00>已拥有</Color>";
        }
    }

    /// <summary>
    /// 改变购买键
    /// </summary>
    public void ChangeBuyButton() 
    {
        if (RolesManager._instance.CheckLockPlayerModel(RolesManager._instance.CurrentRole) == true)//如果已经购买
        {
            if (btnBuy != null) 
            {
                // Owned: hides the buy button, shows the shapeshift button for every role except
                // Player1, and shows the start button for an existing room.
                btnBuy.gameObject.SetActive(false);

                //选择人物全景时不出现
                if (RolesManager._instance.CurrentRole.ToString() == "Player1")
                {
                    btnShapeshifting.gameObject.SetActive(false);
                }
                else {
                    btnShapeshifting.gameObject.SetActive(true);
                }

                startButtonOld.SetActive(true);
                startButtonBuy.SetActive(false);
            }
        }
        else 
        {
            // Not owned: this whole branch depends on btnText, which Start fills from btnBuy.
            if (btnText != null)
            {
                if (btnBuy != null)
                {
                    btnBuy.gameObject.SetActive(true);
                    btnShapeshifting.gameObject.SetActive(false);
                    startButtonOld.SetActive(false);
                    startButtonBuy.SetActive(true);
                }


                // Any remaining trial count overrides the start buttons set just above. It shows
                // the existing-room start, a trial label and the count; with 2 trials left,
                // shiwanSurplus displays 2.
                if (UnityHelper.Instance.TryRoleCount > 0)
                {
                    startButtonOld.SetActive(true);
                    startButtonBuy.SetActive(false);

                    btnText.text = "角色试玩";
                    btnText.fontSize = 65;
                    shiwanSurplus.text = UnityHelper.Instance.TryRoleCount.ToString();
                    surplusObj.SetActive(true);
                }
                else
                {
                    // With no trials left, the label switches to buy and the counter object is
                    // hidden.
                    btnText.text = "购买";
                    btnText.fontSize = 65;
                    surplusObj.SetActive(false);
                }
            }
        }
    }




    void CloseAllSignInButton() 
    {
        //保存了多少个角色，测试状态不购买
        int finishCount = PlayerPrefs.GetInt("com.alvara.manuganu2.item9");
        int finishCount2 = PlayerPrefs.GetInt("com.alvara.manuganu2.item10");
        int finishCount3 = PlayerPrefs.GetInt("com.alvara.manuganu2.item11");

        // Hides the cumulative sign-in button only when all three purchase flags equal 1; any
        // other combination leaves it unchanged.
        if (finishCount == 1 && finishCount2 == 1 && finishCount3 == 1)
        {
            allSignInButton.SetActive(false);
        }
    }

    /// <summary>
    /// 按键切换皮肤,高级皮肤需要购买
    /// </summary>
    public void SelectSkin() 
    {
        // Toggles the skin: if the free skin is current, the gold skin click runs; any other skin
        // leads to the free skin click.
        if (RolesManager._instance.CurrentSkin == RolesManager.EnumRoleSkinType.FreeSkin)
        {
            isFreeSkin = true;
        }
        else 
        {
            isFreeSkin = false;
        }

        if (isFreeSkin)
        {
            GoldSkinBtnClick();
        }
        else {
            FreeSkinBtnClick();
        }

    }

    /// <summary>
    /// 免费皮肤点击事件
    /// </summary>
    public void FreeSkinBtnClick() 
    {
        isFreeSkin = true;
        RolesManager._instance.ChangeSkinnedMeshRender(RolesManager.EnumRoleSkinType.FreeSkin);
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    /// <summary>
    /// 金色皮肤点击事件
    /// </summary>
    public void GoldSkinBtnClick() 
    {
        isFreeSkin = false;
        // A locked gold skin opens the skin dialog only when no trial uses remain. The gold skin
        // is applied below in every case, locked or not.
        if (RolesManager._instance.CheckLockSkin(RolesManager.EnumRoleSkinType.GoldSkin) == false)
        {
            if (UnityHelper.Instance.TryRoleCount == 0)
            {
                UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.RoleSkinDialog);
            }
        }
        RolesManager._instance.ChangeSkinnedMeshRender(RolesManager.EnumRoleSkinType.GoldSkin);
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void BuyCurrentRoleClick() 
    {
        // Remaining trial uses take priority over any purchase and open the gate panel instead.
        if (UnityHelper.Instance.TryRoleCount > 0)
        {
            //----试玩
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, false);
        }
        else if (UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003" && RolesManager._instance.CurrentRole.ToString() == "Player2")
        {
            // For Player2 outside the three listed game IDs, the saved blue coin total decides.
            // Totals below 8000 and from 8000 to 14999 go to two different billing items; 15000 or
            // more is spent directly.
            int totalBlueConis = PlayerPrefs.GetInt("totalBlueCoins");
            if (totalBlueConis < 8000)
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item2");
            }
            else if(totalBlueConis >= 8000 && totalBlueConis < 15000)
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item1");
            }else if(totalBlueConis >= 15000)
            {
                // Spends 15000 coins, so 20000 leaves 5000, and sets the Player2 purchase flag to
                // 1, the same flag Changerole checks before forcing role 2. The buttons are then
                // refreshed directly.
                PlayerPrefs.SetInt("totalBlueCoins", PlayerPrefs.GetInt("totalBlueCoins") - 15000);
                PlayerPrefs.SetInt("com.alvara.manuganu2.item14",1);
                ChangeBuyButton();
            }
        }else if(UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003")
        {
            // Roles 3 to 6 each map to their own billing item; Player1 matches no case here, so
            // only the click sound plays.
            if (RolesManager._instance.CurrentRole.ToString() == "Player3")
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item9");
            }
            else if (RolesManager._instance.CurrentRole.ToString() == "Player4") 
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item10");
            }
            else if (RolesManager._instance.CurrentRole.ToString() == "Player5")
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item11");
            }
            else if (RolesManager._instance.CurrentRole.ToString() == "Player6")
            {
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item16");
            }
        }else {
            // For the three listed game IDs, every purchase opens the buy-new-character dialog
            // instead.
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.BuyNewCharacterPanel);
        }
        // Plays on every path, including paths where nothing else happens.
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    /// <summary>
    /// 左滑
    /// </summary>
    public void LeftScroll() 
    {
        Debug.LogError("LeftScroll");
        // Scrollbar values stay within 0 to 1, so steps of 0.5 move between the two ends and the
        // middle.
        _scrollbar.value -= 0.5f;
    }

    /// <summary>
    /// 右滑
    /// </summary>
    public void RightScroll() 
    {
        Debug.LogError("RightScroll");
        _scrollbar.value += 0.5f;
    }


    /// <summary>
    /// 打开受赠界面
    /// </summary>
    public void OpenOKPanel()
    {
        // Picks the dialog from the flag left by the last role selection: roles 3 to 6 open the
        // total sign-in dialog, role 2 the other one.
        if (signInOrAddOne)
        {
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.SignInPanelTotal);
        }
        else
        {
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.ClickMeAddOne);
        }

    }
}
