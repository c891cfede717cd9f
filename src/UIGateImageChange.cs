/*
 * Sets up one level-select gate button on the page chosen by GatePanel.clickNum. It picks the page
 * sprite, derives the level number from the page and currentGateNum, and reads that level's saved
 * stars. The gate unlocks, hiding the gray mask and showing its stars, when it is gate 1 or the
 * previous level has at least one star. Only unlocked gates load a scene on Click, after a
 * one-second masked pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIGateImageChange : MonoBehaviour {
    public int currentGateNum;
    public Sprite[] tex; 
    public GameObject[] starImage;
    public Text levelNum;
    public GameObject grayMask;
    
    private int gateImageNum;
    private bool isLighten;
    private Image spriteSelf;
    private int _savedStarCount;//星级
    private int previousLevelNum;
    // Use this for initialization
    void Start()
    {
        spriteSelf = GetComponent<Image>();
        // Read once in Start; the page index also indexes tex, so tex needs a sprite for every
        // page.
        gateImageNum = GatePanel.clickNum;
        ChangeGateImage();
        

        if (gateImageNum == 0)
        {
            levelNum.text = currentGateNum.ToString();
            previousLevelNum = currentGateNum - 1;
        }
           
        else
        {
            // Page 0 shows the bare gate number; other pages add ten per page, so page 2, gate 3
            // shows "23" and checks level 22 for stars, and page 1, gate 10 shows "20".
            levelNum.text = (gateImageNum * 10 + currentGateNum).ToString();
            previousLevelNum = gateImageNum * 10 + currentGateNum - 1;
        }
        string levelStr = "Level_" + levelNum.text;

        _savedStarCount = GetSaveData.LevelStar(levelStr);

        Mask();
    }

    public void ChangeGateImage()
    {
        spriteSelf.sprite = tex[gateImageNum];
        
    }

    private void Mask()
    {
        // Gates numbered 1 or lower skip the previous-level check and are always lit.
        if (currentGateNum > 1)
        {
            int lastLevelStar = GetSaveData.LevelStar("Level_" + previousLevelNum.ToString());
            if (lastLevelStar >= 1)
            {
                MaskLight();
                
            }
        }
        else
        {
            MaskLight();
        }
    }

    private void MaskLight()
    {
        grayMask.SetActive(false);
        isLighten = true;

        StarActive(_savedStarCount);
    }

    public void StarActive(int num)
    {
        // starImage needs at least num entries, where num is the saved star count of this level.
        for (int i = 0; i < num; i++)
        {
            starImage[i].SetActive(true);
        }
    }

    public void Click()
    {
        if (isLighten)
        {
            StartCoroutine(LoadLevel());
            UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
            //添加新手引导记录
            PlayerPrefs.SetInt("TutorialViewCount", 2);
        }
        else
        {
            UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
        }
    }

    /// <summary>
    /// Scene names follow the page and gate: page 0 gate 1 loads "Intro", page 0 gate 5 loads
    /// "level_5", page 2 gate 3 loads "level_23", and page 2 gate 10 builds "level_" + 3 + 0 to
    /// load "level_30".
    /// </summary>
    private IEnumerator LoadLevel()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(1f);
        if (gateImageNum == 0)
        {
            if (currentGateNum == 1)
                Application.LoadLevel("Intro");
            else
                Application.LoadLevel("level_" + currentGateNum);
        }
        else if (currentGateNum == 10)
            Application.LoadLevel("level_" + (gateImageNum + 1).ToString() + 0);
        else
            Application.LoadLevel("level_" + gateImageNum.ToString() + currentGateNum);
    }
}
