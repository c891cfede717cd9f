/*
 * Shows one randomly picked purchase offer and handles its buy and cancel buttons. Awake stores
 * this dialog as the static instance and writes RandomGiftBag to the DialogType preference. Start
 * then builds the list of offers the player can still buy, rolls a number to choose one, fills the
 * title, body and price texts, and shows that offer's images. Buylogic and CloseDialog both branch
 * on the chosen _GiftBagType, so the roll must run before either button is used. Closing either
 * restarts the current level through a masked coroutine or just destroys the dialog, depending on
 * the scene and stored preferences.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Assets.Scripts.Player;

namespace Assets.Scripts.UGUIScripts.UIScripts.Dialogs
{
    public class RandomPackageDialog : BaseDialog
    {
        public Image _Angle_Logo;
        /// <summary>
        /// For the picked offer, _Angle_Text1 gets the current price and _Angle_Text2 the original
        /// price; CloseAll blanks both.
        /// </summary>
        public Text _Angle_Text1;
        public Text _Angle_Text2;
        public Image _Angle_PropagandaLogo;
        public Text _Title_Content;
        public Text _middle_Content;
        public Image _middle_Logo1;
        public Image _middle_Logo2;
        public Image _middle_Logo3;
        /// <summary>
        /// Set by GetRandomGiftPackage and read by Buylogic and CloseDialog. Until a pick is made
        /// it holds ChangPlayGiftBag, the enum's zero value.
        /// </summary>
        public RandomPackageDialogType _GiftBagType { get; set; }

        public GameObject chang_Angle_Logo;
        public GameObject chang_middle_Logo2;

        public GameObject quan_Angle_Logo;
        public GameObject quan_middle_Logo1;
        public GameObject quan_middle_Logo2;
        public GameObject quan_middle_Logo3;

        public GameObject tan_Angle_Logo;
        public GameObject tan_middle_Logo2;

        public GameObject Adm_middle_Logo2;

        private string[] LevelCount;

        public static bool BuyResurrectionPointsSwitch;
        /// <summary>
        /// Because it is static, it survives scene reloads, so Start moves the dialog in the main
        /// menu only the first time in the process.
        /// </summary>
        private static int count;
        private List<RandomPackageDialogType> giftlist;
        /// <summary>
        /// Width of each offer's slot in the random roll. GetGiftList sets it to 20 or 25. Being
        /// static, it is shared by every instance.
        /// </summary>
        private static int XiShu = 20;
        public static RandomPackageDialog instances;

        public enum RandomPackageDialogType //礼包类型
        {
            ChangPlayGiftBag = 0,   //畅玩礼包
            FamilyGiftBag = 1,        //全家福礼包
            SinglePassOnAltar = 2,      //本关祭坛
            AllOpenAltar = 3,           //所有祭坛
            ADimeBags = 4,  //一毛限量礼包
        }

        void Awake()
        {
            instances = this;
            giftlist = new List<RandomPackageDialogType>();
            LevelCount = Application.loadedLevelName.Split('_');
            // CloseDialog later compares this same key against the purchase markers to choose
            // between restarting and destroying.
            PlayerPrefs.SetString("DialogType", "RandomGiftBag");

        }

        void Start()
        {
            GetGiftList();
            GetRandomGiftPackage();
            //设置00主界面随机礼包到底层
            if (Application.loadedLevelName == "MainMenu_0")
            {
                if (count == 0)
                {
                    // Sibling index 3 puts the dialog below the other main-menu UI.
                    this.transform.SetSiblingIndex(3);
                    count += 1;
                }
            }
        }
        /// <summary>
        /// 获取礼包种类
        /// </summary>
        public void GetGiftList()
        {
            //畅玩大礼包
            if (PlayerPrefs.GetString("com.alvara.manuganu2.item6") != "true")
            {
                // An unset key reads back as an empty string, so an item never bought is also
                // offered.
                giftlist.Add(RandomPackageDialogType.ChangPlayGiftBag);
            }
            // Unset values default to "0" here and to "1" for RegionSwitch. Slots stay 20 wide
            // only when both are "1"; otherwise they are 25 wide.
            string fbOk = PlayerPrefs.GetString("1fenlibao");
            if (fbOk == string.Empty || fbOk == null)
            {
                fbOk = "0";
            }

            string strDialogOk = PlayerPrefs.GetString("RegionSwitch");
            if (strDialogOk == string.Empty || strDialogOk == null)
            {
                strDialogOk = "1";
            }
            if (fbOk == "1" && strDialogOk == "1")
            {
                XiShu = 20;
            }
            else
            {
                XiShu = 25;
            }

            //全家福大礼包
            if (PlayerPrefs.GetString("com.alvara.manuganu2.item8") != "true")
            {
                // The family offer is left out only when all three CheckLockPlayerModel calls
                // return true; the empty branch is that case.
                if ((RolesManager._instance.CheckLockPlayerModel(RolesManager.EnumPlayerRoleModelType.Player3)) && (RolesManager._instance.CheckLockPlayerModel(RolesManager.EnumPlayerRoleModelType.Player4)) && (RolesManager._instance.CheckLockPlayerModel(RolesManager.EnumPlayerRoleModelType.Player5)))
                {
                }
                else
                {
                    giftlist.Add(RandomPackageDialogType.FamilyGiftBag);
                }
            }
        }

        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so num runs from 0 to 20 × count
        /// − 1. Entry i claims XiShu·i through XiShu·(i+1) inclusive, and the first match breaks,
        /// so a boundary value goes to the lower index. Example with two offers, num 0..39: with
        /// XiShu 20, 0–20 picks entry 0 and 21–39 picks entry 1; with XiShu 25, 0–25 picks entry 0
        /// and 26–39 picks entry 1. XiShu is never below 20, so every roll lands in some slot.
        /// </summary>
        public void GetRandomGiftPackage()
        {
            //判断礼包数量是否为0
            if (giftlist.Count == 0)
                return;
            //获取一个0～ 20*礼包数量的数，因为总共是20*礼包数量个数，可以分配成每个礼包各20
            int num = UnityEngine.Random.Range(0, 20 * giftlist.Count);
            // Reached only with at least one offer. With none, the method has already returned and
            // left the texts and _GiftBagType untouched.
            Debug.LogWarning("TheCoefficientOf:" + num);
            for (int i = 0; i < giftlist.Count; i++)
            {
                Debug.LogWarning("gift:" + i + "---" + giftlist[i].ToString());
            }
            for (int i = 0; i < giftlist.Count; i++)
            {
                if (giftlist[i] == RandomPackageDialogType.ChangPlayGiftBag)
                {
                    if (num >= XiShu * i && num <= XiShu * (i + 1))
                    {
                        _Title_Content.text = "畅玩大礼包";
                        _Title_Content.fontSize = 80;
                        _middle_Content.text = "29元购买，购买后永久性解锁所有关卡星星限制，解锁所有贝贝币内容，无限复活。";
                        _GiftBagType = RandomPackageDialogType.ChangPlayGiftBag;
                        // CloseAll hides images from any earlier pick and also blanks the price
                        // texts, which is why the prices are written after it.
                        CloseAll();
                        chang_middle_Logo2.SetActive(true);
                        _Angle_Text2.text = "原价55";
                        _Angle_Text1.text = "现价29元";
                        break;
                    }
                }
                if (giftlist[i] == RandomPackageDialogType.FamilyGiftBag)
                {
                    if (num >= XiShu * i && num <= XiShu * (i + 1))
                    {
                        _Title_Content.text = "全家福大礼包";
                        _Title_Content.fontSize = 70;
                        _middle_Content.text = "29元购买，购买后永久性获得所有需要人民币购买的人物使用权。";
                        _GiftBagType = RandomPackageDialogType.FamilyGiftBag;
                        CloseAll();
                        quan_middle_Logo1.SetActive(true);
                        quan_middle_Logo2.SetActive(true);
                        quan_middle_Logo3.SetActive(true);
                        _Angle_Text1.text = "现价29元";
                        _Angle_Text2.text = "原价55";
                        break;
                    }
                }
                if (giftlist[i] == RandomPackageDialogType.SinglePassOnAltar)
                {
                    if (num >= XiShu * i && num <= XiShu * (i + 1))
                    {
                        _Title_Content.text = "单关祭坛";
                        _Title_Content.fontSize = 90;
                        _middle_Content.text = "2元购买，购买后经过本关的任何祭坛都自动开启。";
                        _GiftBagType = RandomPackageDialogType.SinglePassOnAltar;
                        CloseAll();
                        tan_middle_Logo2.SetActive(true);
                        _Angle_Text1.text = "现价2元";
                        _Angle_Text2.text = "原价10";
                        break;
                    }
                }

                if (giftlist[i] == RandomPackageDialogType.AllOpenAltar)
                {
                    if (num >= XiShu * i && num <= XiShu * (i + 1))
                    {
                        _Title_Content.text = "所有祭坛";
                        _Title_Content.fontSize = 90;
                        _middle_Content.text = "19元购买，购买后经过任何关的任何祭坛都自动开启。";
                        _GiftBagType = RandomPackageDialogType.AllOpenAltar;
                        CloseAll();
                        tan_middle_Logo2.SetActive(true);
                        _Angle_Text1.text = "现价19元";
                        _Angle_Text2.text = "原价30";
                        break;
                    }
                }
                if (giftlist[i] == RandomPackageDialogType.ADimeBags)
                {
                    if (num >= XiShu * i && num <= XiShu * (i + 1))
                    {
                        _Title_Content.text = "一毛钱限量礼包";
                        _Title_Content.fontSize = 70;
                        _middle_Content.text = "0.1元购买1毛钱限量礼包后获得：2000贝贝币。";
                        _GiftBagType = RandomPackageDialogType.ADimeBags;
                        CloseAll();
                        Adm_middle_Logo2.SetActive(true);
                        _Angle_Text1.text = "现价1毛";
                        _Angle_Text2.text = "原价3元";
                        break;
                    }
                }
            }
            Debug.LogWarning("gift:" + _GiftBagType.ToString());
        }

        public void CloseAll()
        {
            _Angle_Text1.text = string.Empty;
            _Angle_Text2.text = string.Empty;

            chang_middle_Logo2.SetActive(false);

            quan_middle_Logo1.SetActive(false);
            quan_middle_Logo2.SetActive(false);
            quan_middle_Logo3.SetActive(false);

            tan_middle_Logo2.SetActive(false);

            Adm_middle_Logo2.SetActive(false);
        }

        /// <summary>
        /// Each branch writes RandomGiftBag back to DialogType before calling billing with that
        /// offer's product key. CloseDialog checks this key for the …Buy markers, so a marker left
        /// by an earlier purchase would otherwise change how closing behaves.
        /// </summary>
        public void Buylogic()
        {
            if (_GiftBagType == RandomPackageDialogType.ChangPlayGiftBag)
            {
                PlayerPrefs.SetString("DialogType", "RandomGiftBag");
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item6");
            }
            if (_GiftBagType == RandomPackageDialogType.FamilyGiftBag)
            {
                PlayerPrefs.SetString("DialogType", "RandomGiftBag");
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item8");
            }
            if (_GiftBagType == RandomPackageDialogType.SinglePassOnAltar)
            {
                PlayerPrefs.SetString("DialogType", "RandomGiftBag");
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item3");
            }
            if (_GiftBagType == RandomPackageDialogType.AllOpenAltar)
            {
                PlayerPrefs.SetString("DialogType", "RandomGiftBag");
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item4");
            }
            if (_GiftBagType == RandomPackageDialogType.ADimeBags)
            {
                PlayerPrefs.SetString("DialogType", "RandomGiftBag");
                UnityHelper.Unity_Billing("com.alvara.manuganu2.item15");
            }

        }

        /// <summary>
        /// The restart path is taken only outside MainMenu_0, when DialogType holds none of the
        /// four …Buy markers and the StarSceneOpenRandomPackageDialog flag is not "true". Otherwise
        /// the dialog is destroyed and that flag is cleared, so a later close from a level takes
        /// the restart path again.
        /// </summary>
        public void CloseDialog()
        {
            if (_GiftBagType == RandomPackageDialogType.ChangPlayGiftBag)
            {
                UnityHelper.Unity_EventStatistics("点击畅玩大礼包取消购买的次数");
            }
            if (_GiftBagType == RandomPackageDialogType.FamilyGiftBag)
            {
                UnityHelper.Unity_EventStatistics("点击全家福大礼包物取消购买的次数");
            }
            if (_GiftBagType == RandomPackageDialogType.SinglePassOnAltar)
            {
                UnityHelper.Unity_EventStatistics("点击单关祭坛取消购买的次数");
            }
            if (_GiftBagType == RandomPackageDialogType.AllOpenAltar)
            {
                UnityHelper.Unity_EventStatistics("点击所有祭坛取消购买的次数");
            }
            if ((Application.loadedLevelName != "MainMenu_0") && (PlayerPrefs.GetString("DialogType") != "RandomGiftBagAllBuy") && (PlayerPrefs.GetString("DialogType") != "RandomGiftBagSingleBuy") && (PlayerPrefs.GetString("DialogType") != "RandomGiftBagFamilyBuy") && (PlayerPrefs.GetString("DialogType") != "RandomGiftBagChangPlayBuy") && (PlayerPrefs.GetString("StarSceneOpenRandomPackageDialog") != "true"))
            {
                RestartGame();
            }
            else
            {
                Destroy(transform.gameObject);
                //主界面通过星星数弹出随机礼包关闭
                if (PlayerPrefs.GetString("StarSceneOpenRandomPackageDialog") == "true")
                    PlayerPrefs.SetString("StarSceneOpenRandomPackageDialog", string.Empty);
            }
        }

        /// <summary>
        /// Time.timeScale is set to 1 before the coroutine starts, so its WaitForSeconds advances
        /// on scaled time even when the scale had been 0.
        /// </summary>
        public void RestartGame()
        {
            CheckPointTrigger.ResurrectionPointsSwitch = false;
            Time.timeScale = 1;
            StartCoroutine(RestartGameMask());
        }

        /// <summary>
        /// A zero-second WaitForSeconds still suspends until a later frame, so RestartLevel runs
        /// after the frame in which OpenMask was called.
        /// </summary>
        private IEnumerator RestartGameMask()
        {
            UnityHelper.Unity_EventStatistics("暂停后点击“重玩”的次数");
            UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
            //等待遮罩完毕
            yield return new WaitForSeconds(0f);
            UnitySingleton<GameManager>.Instance.RestartLevel();
        }


    }
}
