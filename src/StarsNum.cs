/*
 * Fills this object's Text with the saved star total against the stars needed for the next level,
 * in Chinese or English, saying the next chapter stays locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsNum : MonoBehaviour {

    void Start() {
        int curStars = GetSaveData.totalStar;
        //当前关卡id
        int curLevelId = UnitySingleton<GameManager>.Instance.levelId;
        // With levelId 10 this asks for level 11's star target.
        int targetStarsNum = UGUIManager.Instance.TargetLevelStarsNum(curLevelId + 1);
        Text starsNumText = GetComponent<Text>();
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            starsNumText.text = "当前星星数为 <Color=Yellow>" + curStars + " / " + targetStarsNum + "</Color> \n星星数量不足，无法解锁下一章，请继续努力！！";
        }
        else
        {
            starsNumText.text = "The current number of stars is <Color=Yellow>" + curStars + "/" + targetStarsNum + "</Color>, \ncan not unlock the next chapter, \nplease continue to work hard!";
        }
    }
}
