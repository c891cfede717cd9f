/*
 * Lets the player pick a gate, opening gates according to how many levels are unlocked, and plays
 * a staggered entry animation for its children. Start sums the Level_1 to Level_40 unlock values
 * and opens one more gate for each ten. It hides the lock image of every open gate, and SelectGate
 * accepts only those gates. Example: 23 unlocked levels give gateNum 2, so masks 0–2 hide and
 * gates 0–2 can be picked; 30 or more give 3.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GatePanel : BaseDialog 
{
//为在关卡关上显示锁定状态的图片。
	public GameObject[] maskImage;
	
    public Transform[] childTrans;
    public AnimationCurve animPos;
    public UGUIManager.DialogType type;
    public static int clickNum;
    int gateTotalNum;
    int gateNum;

    void Start()
    {
        GameManager.loadLevel = string.Empty;
        StartCoroutine(ChildMove());

        int sum = 0;
        for (int i = 1; i < 41; i++)
        {
            sum += PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }
        gateTotalNum = sum;

        if (gateTotalNum >= 0 && gateTotalNum < 10)
        {
            gateNum = 0;
        }
        else if (gateTotalNum - 10 >= 0 && gateTotalNum - 10 < 10)
        {
            gateNum = 1;

        }
        else if (gateTotalNum - 20 >= 0 && gateTotalNum - 20 < 10)
        {
            gateNum = 2;
        }
        else
        {
            gateNum = 3;
        }
		
		for (int j = 0; j <= gateNum; j++)
		{
		    if (maskImage != null)
		        maskImage[j].SetActive(false);
		}
    }
    public void SelectGate(int num)
    {

        if (num <= gateNum)
        {
            UGUIManager.Instance.OpenDialog(type, false);
            clickNum = num;
		    UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
		}
		else
		{
			UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
		}
	}
	
	/// <summary>
	/// Starts each child's tweens 0.1 s apart. From() makes scale and alpha run from 1.3 and 0 back
	/// to their current values.
	/// </summary>
	IEnumerator ChildMove()
    {
        int len = childTrans.Length;
        for (int i = 0; i < len; i++)
        {
            childTrans[i].DOMoveY(0, 0.8f).SetEase(Ease.OutElastic);
            childTrans[i].DOScale(1.3f, 0.5f).From();
            childTrans[i].gameObject.AddComponent<CanvasGroup>().DOFade(0, 0.6f).From().SetEase(Ease.InCubic);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
