/*
 * Counts unlocked levels from PlayerPrefs to decide how many of four gate sections are open,
 * unmasks those sections and publishes the counts in statics. SelectGate opens type only for an
 * open section.
 */
using UnityEngine;


public class UIGate : MonoBehaviour {
    public UGUIManager.DialogType type;
    public GameObject[] maskImage;
    //发过来的当前显示区域的最大关卡，记住
    public static int gateSelfNum;
    public static int totalGateNum;



    public int gateTotalNum = 12;
    public static int clickNum;

    int gateNum;

    void Start()
    {
        int unlockNum = 0;
        //计算 当前关卡数
        for (int i = 1; i < 41; i++)
        {
            unlockNum += (PlayerPrefs.GetInt("Level_" + i + "_Unlock", 0));
        }
        gateTotalNum = unlockNum;

        // Each ten unlocked levels open one more section, capped at 3. For example, 14 unlocked
        // gives 14 - 10 = 4, so gateNum is 1, masks 0 and 1 are hidden and SelectGate(2) plays the
        // error sound.
        if (gateTotalNum >= 0 && gateTotalNum < 10)
        {
            gateNum = 0;
        }
        else if ((gateTotalNum - 10) >= 0 && (gateTotalNum - 10) < 10)
        {
            gateNum = 1;

        }
        else if ((gateTotalNum - 20) >= 0 && (gateTotalNum - 20) < 10)
        {
            gateNum = 2;
        }
        else
        {
            gateNum = 3;
        }
        gateSelfNum = gateNum;
        totalGateNum = gateTotalNum;


        //根据解锁出来mask
        for (int i = 0; i <= gateNum; i++)
        {
            // maskImage needs at least gateNum + 1 entries, which is up to 4.
            if (maskImage != null)
            {
                maskImage[i].SetActive(false);
            }
        }
    }

    public void SelectGate(int num)
    {
        if (num <= gateNum)
        {
            UGUIManager.Instance.OpenDialog(type);
            clickNum = num;

            UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
        }
        else
        {
            UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
        }

    }
}
