/*
 * Restore-purchases button with a result dialog. When online, ClickButton shows the blocking mask
 * and calls UnityHelper.Unity_Restore; offline it opens the no-network dialog. While enabled it
 * listens to UnityHelper's TimeOutEvent, Success, Failure and ShowMash. Each result opens the
 * dialog with localized text, and ShowMash cancels the restore and hides the mask.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIRenew : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject whiteOutLineObj;
    public Transform dialog;
    public Text Centext;
    public GameObject _GameObjectMash;

	// Use this for initialization
	void Start () {
        // Deactivating here triggers OnDisable, so the UnityHelper handlers subscribed in OnEnable
        // are removed until this object is activated again.
        this.gameObject.SetActive(false);
        dialog.GetComponent<CanvasGroup>().alpha = 0;
	}

    void OnEnable()
    {
        UnityHelper.TimeOutEvent += TimeOut;
        UnityHelper.Success += Success;
        UnityHelper.Failure += Failure;
        UnityHelper.ShowMash += _ShowMash;
    }

    void OnDisable()
    {
        UnityHelper.TimeOutEvent -= TimeOut;
        UnityHelper.Success -= Success;
        UnityHelper.Failure -= Failure;
        UnityHelper.ShowMash -= _ShowMash;
    }
    public void ClickButton()
    {
        if (UnityHelper.IsNetWork())
        {
            _GameObjectMash.SetActive(true);
            UnityHelper.Unity_Restore();
        }
        else
        {
            OpenDialog("Message/NoNetwork");
        }
    }
    public void _ShowMash()
    {
        UnityHelper.Unity_RestoreCancel();
        _GameObjectMash.SetActive(false);
    }
    public void TimeOut() //超时,没有网络
    {
        OpenDialog("Message/NoNetwork");
    }
    public void Success() //恢复成功
    {
        OpenDialog("Message/RestoreSuccess");
    }
    public void Failure()//失败
    {
        OpenDialog("Message/RestoreFailure");
    }
    /// <summary>
    /// Key is a localization key such as "Message/RestoreSuccess"; the dialog is activated and
    /// fades in over 0.5 seconds.
    /// </summary>
    public void OpenDialog(string Key)
    {
        Centext.text = UILocalization.instance.Get(Key);
        dialog.gameObject.SetActive(true);
        dialog.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad);
    }
    public void ClickOK()//按确定按钮,关闭对话框
    {
        // The dialog is deactivated only after its 0.5 second fade-out completes.
        dialog.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.InQuad).OnComplete(delegate()
        {
           dialog.gameObject.SetActive(false);
        });
    }
    public void OnPointerEnter(PointerEventData data)
    {
        whiteOutLineObj.SetActive(true);
    }
    public void OnPointerExit(PointerEventData data)
    {
        whiteOutLineObj.SetActive(false);
    }
}
