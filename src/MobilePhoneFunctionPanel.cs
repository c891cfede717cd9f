/*
 * Collects an 11-character phone number, sends it to the configured server in a query-string
 * request, and closes itself once a reply is handled. CloseExchangeWindow validates the input.
 * Failures show a red tip that WaitForSeconds restores after 3 seconds. A valid number with
 * network access starts ToGetTheData, which reads the url field built just before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MiniJSON;

public class MobilePhoneFunctionPanel : BaseDialog
{

    public InputField inputText;
    public Text tipsLable;
    public Text ContextLable;

    string[] LevelCount;
    public static MobilePhoneFunctionPanel instances;

    string phoneNumber;
    string url;
    string ServerDatainfo;

    void Start()
    {
        // Needs a scene name with at least one underscore; the part after the first underscore is
        // shown as the level passed.
        LevelCount = Application.loadedLevelName.Split('_');
        ContextLable.text = "恭喜您通过" + LevelCount[1] + "关";
        instances = this;
        PlayerPrefs.SetString("MobilePhoneFunctionPanel", "True");
       
    }
    //提交手机号码抽奖，即有机会领取高端手机、高额话费

    public void CloseExchangeWindow()
    {
        phoneNumber = inputText.text;
        if (phoneNumber == string.Empty)
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
                tipsLable.text = "手机号码不能为空";
            else
                tipsLable.text = "Giftcode cannot be empty.";
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
        else
        {
            // Only the length is checked, so any 11 characters pass, digits or not.
            if (phoneNumber.Length == 11)
            {
                if (UnityHelper.IsNetWork())
                {

                    // The number fills both the userid and the mobile parameters.
                    url = GameConfig.MobilePhoneFunctionUrl + "userid=" + phoneNumber + "&channel=" + UnityHelper.Current_GameID + "&gameid=Manuganu2&version="+UnityHelper.strVersion+"&type=OperatingActivities&attach=0&mobile=" +phoneNumber;
                    Debug.Log(url);
                    StartCoroutine(ToGetTheData());
                }
                else
                {
                    if (UILocalization.instance.currentLanguage == "zh_cn")
                        tipsLable.text = "请检查您的网络是否畅通无阻.";
                    else
                        tipsLable.text = "Please check whether your network unimpeded.";
                    tipsLable.color = new Color(255, 0, 0);
                    StartCoroutine(WaitForSeconds());
                }      
            }
            else
            {
                if (UILocalization.instance.currentLanguage == "zh_cn")
                    tipsLable.text = "您输入的手机号码位数错误";
                else
                    tipsLable.text = "You entered the wrong giftcode.";
                tipsLable.color = new Color(255, 0, 0);
                StartCoroutine(WaitForSeconds());
            }

        }
    }
    //领取
    IEnumerator ToGetTheData()
    {
        // A transport error closes the panel. A body containing "error" is only logged and leaves
        // the panel open. Anything else is parsed as JSON.
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
            CloseSelf();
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
                ToGetTheDataParseJson(ServerDatainfo);
                Debug.Log(www.text);	
            }
        }
    }

    /// <summary>
    /// Expects a JSON object with an err key; both outcomes close the panel.
    /// </summary>
    void ToGetTheDataParseJson(string ServerDatainfo)
    {
        Dictionary<string, object> ewmdic = Json.Deserialize(ServerDatainfo) as Dictionary<string, object>;
        if (ewmdic["err"].ToString() != "0")
        {
            CloseSelf();
        }
        else
        {
            CloseSelf();
        }
    }

    /// <summary>
    /// Restores the default prompt and white colour after 3 s. Each failed submit starts its own
    /// timer.
    /// </summary>
    IEnumerator WaitForSeconds()
    {
        yield return new WaitForSeconds(3);
        if (UILocalization.instance.currentLanguage == "zh_cn")
            tipsLable.text = "提交手机号码抽奖，即有机会领取高端手机、高额话费。";
        else
            tipsLable.text = "Please enter Giftcode above, and then tap Claim button to claim.";

        tipsLable.color = new Color(255, 255, 255);
    }

    /// <summary>
    /// Fades the group out over 0.5 s and destroys the object when the fade completes.
    /// </summary>
    public void CloseSelf()
    {
        group.DOFade(0, 0.5f).OnComplete(() => { Destroy(gameObject); });
    }
}
