/*
 * Click handler for menu buttons that either goes back or opens a dialog. A back click, marked by
 * isEscape or the object name Image(Back), returns from a chapter's gates to the chapter list. If
 * the list is already shown or no ScrollGate exists, it leaves the screen instead. Other clicks
 * open type, except a GatePanel click where CheckLockPlayerModel is false for the current role and
 * TryRoleCount is 0; that click goes to a gift dialog, a billing call or a buy panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClick : MonoBehaviour,IPointerClickHandler
{
    public UGUIManager.DialogType type;
    public bool isEscape = false;
    string objName;
    void Start()
    {
        // Cached once. The back check compares this name, so renaming the object changes its
        // behaviour.
        objName = transform.name;
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData data)
    {
        UnityHelper.Unity_EventStatistics("点击“开始”（章节按钮）");
        if (isEscape || objName == "Image(Back)")
        {
            //在关卡选择界面的返回
            if (ScrollGate.instance != null)
            {
                //返回到大世界选择
                if (ScrollGate.instance.allParagraphic.activeSelf)
                {
                    SceneConfig.Instance.EscapeType();
                }
                else
                {
                    // Undoes what ParagraphicItem.ClickSelf did: groups slide out, the chapter
                    // list returns and the star display is hidden.
                    ScrollGate.instance.ClearGroup();
                    ScrollGate.instance.allParagraphic.SetActive(true);
                    ScrollGate.instance.titleText.text = "章节选择";
                    ScrollGate.instance.starsObj.SetActive(false);
                }
            }
            else
            {
                SceneConfig.Instance.EscapeType();
            }
        }
        else
        {
            if(type == UGUIManager.DialogType.GatePanel)
            {
                Debug.Log(RolesManager._instance.CurrentRole);
                if(!RolesManager._instance.CheckLockPlayerModel(RolesManager._instance.CurrentRole) )
                {
                    if(UnityHelper.Instance.TryRoleCount==0)
                    {
                        // Outside the three listed game IDs, any role other than Player2 comes
                        // here. Only Player3 to Player6 open the gift dialog; other roles do
                        // nothing.
                        if ((UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003")
                            && (RolesManager._instance.CurrentRole.ToString() != "Player2"))
                        {
                            //还未解锁
                            if(RolesManager._instance.CurrentRole.ToString() == "Player3" || RolesManager._instance.CurrentRole.ToString() == "Player4"
                                || RolesManager._instance.CurrentRole.ToString() == "Player5" || RolesManager._instance.CurrentRole.ToString() == "Player6"){
                                UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.FamilyGiftBagDialog);
                            }
                            
                        }
                        else if ((UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003"))
                        {
                            // Reached for Player2 outside the listed game IDs. Below 8000 coins,
                            // and from 8000 to 14999, two different billing ids are requested.
                            // From 15000 up, 15000 coins are spent at once (16000 leaves 1000) and
                            // the item flag is set to 1.
                            int bluecoins = PlayerPrefs.GetInt("totalBlueCoins");       //当前免费蓝色玻璃的数量

                            //付费商品
                            if ( bluecoins < 8000 )
                            {
                                UnityHelper.Unity_Billing("com.alvara.manuganu2.item2");
                            }
                            else if ( bluecoins >= 8000 && bluecoins < 15000)
                            {
                                UnityHelper.Unity_Billing("com.alvara.manuganu2.item1");
                            }
                            else if ( bluecoins >= 15000 )
                            {
                                PlayerPrefs.SetInt("totalBlueCoins", PlayerPrefs.GetInt("totalBlueCoins") - 15000);
                                PlayerPrefs.SetInt("com.alvara.manuganu2.item14", 1);
                                RoleUIPanel.instances.ChangeBuyButton();
               
                            }
                        }
                        else
                        {
                            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.BuyNewCharacterPanel);
                        }
                        // Returns before OpenDialog and the click sound, so no sound plays on this
                        // path.
                        return;

                   }
                }

            }

            UGUIManager.Instance.OpenDialog(type);
        }
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }
    #endregion


}
