/*
 * Runs a gift-code redemption window. A click on this element fades the window in, and
 * CloseExchangeWindow checks the typed code locally. When the device is online,
 * CloseExchangeWindow passes the code to UnityHelper.Unity_ConvertCode and shows a busy overlay.
 * The answer arrives through UnityHelper.ConvertCodeEvent, which is subscribed only while this
 * object is enabled, and goes into m_Forjudgment; that method splits it and lets
 * ExchangeForinspection grant scrolls or coins and set the tip text. When m_TheDelayCounter is
 * called, it shows a network message only while no result or local error has cleared
 * TimeDelaySwitch, and every message returns to the entry prompt three seconds later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIExchange : MonoBehaviour, IEventSystemHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
	public GameObject exchangeWindow;
    public GameObject whiteOutLineObj;

    public InputField inputText;
    public Text tipsLable;

    /// <summary>
    /// Set as a code is sent and cleared once any result or local error arrives, so a later
    /// m_TheDelayCounter call does not overwrite it with a network message.
    /// </summary>
    private bool TimeDelaySwitch = true;

    /// <summary>
    /// CanvasGroup of exchangeWindow, fetched in Start, so the click handler and ButtonClose depend
    /// on Start having run first.
    /// </summary>
    CanvasGroup group;
    public GameObject Z_CircleBackground;
    /// <summary>
    /// Set in Start, so it stays null until this component's Start has run, and it holds the last
    /// UIExchange whose Start ran.
    /// </summary>
    public static UIExchange instance;

	// Use this for initialization
    void Start()
    {
        if (UnityHelper.IsNetWork())
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        instance = this;
        group = exchangeWindow.GetComponent<CanvasGroup>();
	}

    void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps the static event from calling into a
        // disabled window; removing a freshly built delegate works because delegates with the same
        // target and method compare equal.
        UnityHelper.ConvertCodeEvent += new UnityHelper.ConvertCode(m_Forjudgment);
    }
    void OnDisable()
    {
        UnityHelper.ConvertCodeEvent -= new UnityHelper.ConvertCode(m_Forjudgment);
    }
	
	public void OnPointerClick (PointerEventData data) {
        // Alpha is forced to zero before activation so the 0.3 second linear fade always starts
        // from fully transparent.
        group.alpha = 0;
        exchangeWindow.SetActive(true);
        group.DOFade(1, 0.3f).SetEase(Ease.Linear);
	}
	
	/// <summary>
	/// Despite its name this submits the code: an empty input or any length other than exactly 10
	/// characters is rejected locally with a red tip, so "ABC123" (6 characters) never reaches the
	/// network; only a 10-character code with network access is sent.
	/// </summary>
	public void CloseExchangeWindow()
    {
        string ExString = this.inputText.text;
        if(ExString == string.Empty)
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "兑换码不能为空";
            }
            else
            {
                tipsLable.text = "Giftcode cannot be empty.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
            return;
        }
        else if(ExString.Length != 10)
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您输入的兑换码位数错误";
            }
            else
            {
                tipsLable.text = "You entered the wrong giftcode.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
            return;
        }
        if (UnityHelper.IsNetWork())
        {
            TimeDelaySwitch = true;
            UnityHelper.Unity_ConvertCode(ExString);
            // The busy overlay stays up until m_Forjudgment or m_TheDelayCounter hides it.
            Z_CircleBackground.SetActive(true);
            return;
        }
        else
        {
            TimeDelaySwitch = false;
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "请检查您的网络是否畅通无阻.";
            }
            else
            {
                tipsLable.text = "Please check whether your network unimpeded.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
    }

    /// <summary>
    /// Hides the busy overlay and shows a network error only while a request is still pending; once
    /// any answer or local error has arrived it does nothing.
    /// </summary>
    public void m_TheDelayCounter()
    {
        if (TimeDelaySwitch)
        {
            Z_CircleBackground.SetActive(false);
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "请检查您的网络是否畅通无阻.";
            }
            else
            {
                tipsLable.text = "Please check your network.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
    }

    /// <summary>
    /// Expects at least two '|'-separated fields, the revival scroll count first and the coin count
    /// second; for example "3|0" grants three scrolls and no coins, and fewer than two fields makes
    /// the indexing throw.
    /// </summary>
    public void m_Forjudgment(string strParam)
    {
        // Cleared first so a later m_TheDelayCounter call cannot put a network message over the
        // result.
        TimeDelaySwitch = false;
        string[] StrList = strParam.Split('|');
        // ExchangeForinspection never reads the type argument, so this empty value has no effect
        // on the outcome.
        string _ForinspectionType = string.Empty;//类型
        string _ForinspectionCount1 = StrList[0];//复活卷轴的数量
        string _ForinspectionCount2 = StrList[1];//贝贝币

        Z_CircleBackground.SetActive(false);
        ExchangeForinspection(_ForinspectionType, _ForinspectionCount1, _ForinspectionCount2);
    }

    void OnGUI()
    {
    }
    /// <summary>
    /// Each count doubles as a status: a positive value grants that many, 0 leaves the tip
    /// unchanged, -1 means an invalid code, -2 means the grant failed, and any other negative does
    /// nothing. Both fields are handled in turn, so with "2|500" AddFreeRelife(2) runs, 500 coins
    /// are added, and the coin text replaces the scroll text. int.Parse throws on a non-numeric
    /// field.
    /// </summary>
    public void ExchangeForinspection(string _ForinspectionType, string _ForinspectionCount1, string _ForinspectionCount2)
    {
        //该兑换码兑换类型为：复活卷轴+贝贝币
        if (int.Parse(_ForinspectionCount1) > 0)//兑换类型为：复活卷轴
        {
            Debug.Log("调用复活卷轴方法");
            UnityHelper.Instance.AddFreeRelife(int.Parse(_ForinspectionCount1));
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您已成功兑换复活卷轴" + _ForinspectionCount1 + "张，角色死亡时使用可以复活";
            }
            else
            {
                tipsLable.text = "You have exchanged " + _ForinspectionCount1 + " Revival Scrolls successfully, which can \n be used  to revive the character.";
            }
            tipsLable.color = new Color(255, 255, 0);
            StartCoroutine(WaitForSeconds());
        }
        else if (int.Parse(_ForinspectionCount1) == 0)
        {

        }
        else if (int.Parse(_ForinspectionCount1) == -1)
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您的兑换码是无效的";
            }
            else
            {
                tipsLable.text = "Your giftcode is invalid.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
        else if (int.Parse(_ForinspectionCount1) == -2)
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "兑换的道具失败，请稍后重试";
            }
            else
            {
                tipsLable.text = "Change the props failed, please try again later";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }

        //兑换类型为：贝贝币
        if (int.Parse(_ForinspectionCount2) > 0)
        {
            // Coins are kept only in PlayerPrefs: the stored total (0 when the key is absent) plus
            // the grant, so 1200 stored and 500 granted writes 1700.
            PlayerPrefs.SetInt("totalBlueCoins", (PlayerPrefs.GetInt("totalBlueCoins")) + int.Parse(_ForinspectionCount2));
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您已成功兑换<color=#FFFF00ff>" + _ForinspectionCount2 + "</color>贝贝币，快去奔跑吧！";
            }
            else
            {
                tipsLable.text = "You have claimed the new character successfully!";
            }
            tipsLable.color = new Color(255, 255, 0);
            StartCoroutine(WaitForSeconds());
        }
        else if (int.Parse(_ForinspectionCount2) == 0)
        {

        }
        else if (int.Parse(_ForinspectionCount2) == -1)
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "您的兑换码是无效的";
            }
            else
            {
                tipsLable.text = "Your giftcode is invalid.";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
        else if (int.Parse(_ForinspectionCount2) == -2)
        {
            if (UILocalization.instance.currentLanguage == "zh_cn")
            {
                tipsLable.text = "兑换的道具失败，请稍后重试";
            }
            else
            {
                tipsLable.text = "Change the props failed, please try again later";
            }
            tipsLable.color = new Color(255, 0, 0);
            StartCoroutine(WaitForSeconds());
        }
    }



    /// <summary>
    /// The window is deactivated only when the 0.3 second fade completes, while the input is
    /// cleared at once.
    /// </summary>
    public void ButtonClose()
    {
        group.DOFade(0, 0.3f).SetEase(Ease.Linear).OnComplete(delegate()
        {
            exchangeWindow.SetActive(false);
        });
        inputText.text = string.Empty;
    }

    /// <summary>
    /// Running coroutines are never stopped, so when two messages appear within three seconds, the
    /// first coroutine restores the prompt early over the second.
    /// </summary>
    IEnumerator WaitForSeconds()
    {
        yield return new WaitForSeconds(3);
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            tipsLable.text = "请在上方白框中输入兑换码\n然后点击领取按钮取回"; 
        }
        else
        {
            tipsLable.text = "Please enter Giftcode above, and then tap Claim button to claim.";
        }
        tipsLable.color = new Color(255, 255, 255);
    }

    /// <summary>
    /// The hover outline is shown on enter and hidden again on exit.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }
    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
}
