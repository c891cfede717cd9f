/*
 * On click, wipes saved progress for levels 1 to 40, keeping unlock flags of demo levels. It then
 * reopens the start panel and reports the reset as a statistics event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIResetGameButton : MonoBehaviour, IPointerClickHandler {
    int StarCount = 1;
    void Start () {
	}
	
    public void OnPointerClick(PointerEventData data)
    {
        Logger.Log("Reset The Game");
        PlayerPrefs.SetInt("introLevelIntoFist",0);
        for (int i = 1; i <= 40; i++)
        {
            if (!UnitySingleton<GameManager>.Instance.isDemoLevel(i))
            {
                PlayerPrefs.DeleteKey("Level_" + i + "_Unlock");
            }
            PlayerPrefs.DeleteKey("Level_" + i + "_BlueStoneCount");
            PlayerPrefs.DeleteKey("Level_" + i + "_MedallionCount");
            DeleteStar(i);
        }

        DeleteLevelMultiplyAndWinAnim();
        UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.StartPanel, false);
        UGUIManager.Instance.typeNum = 0;
        UnityHelper.Unity_EventStatistics("点击“重置游戏”的次数");
    }
  
    /// <summary>
    /// Recurses through objectives StarCount to 3 and then resets the counter. For L 5 it deletes
    /// Level_5_Objective_1_Success, _2_ and _3_, then sets StarCount back to 1.
    /// </summary>
    public void DeleteStar(int L)
    {
        if (StarCount <= 3)
        {
            PlayerPrefs.DeleteKey("Level_" + L + "_Objective_" + StarCount + "_Success");
            StarCount++;
            DeleteStar(L);
        }
        else
        {
            StarCount = 1;
        }
    }

    void DeleteLevelMultiplyAndWinAnim()
    {
        // Steps 0, 5, ..., 40, deleting nine Level5Multiply keys.
        for (int i = 0; i <= 40; i += 5)
        {
            PlayerPrefs.DeleteKey("Level5Multiply_" + i);
        }
    }
}
