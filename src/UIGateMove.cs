/*
 * Builds one gate tile on the scrolling level map and rebuilds it whenever
 * UGUIManager.MoveGateChangYouPanel fires. The level number is
 * ScrollGate.instance.currentLevelFirstNum times ten plus currentGateNum. A level's lock state
 * comes from its "Level_N_Unlock" flag, levels 4, 14, 24 and 34 also need enough stars across
 * levels 1–40, and level 1 is always lit. A press and release moving at most 7 pixels on each axis
 * counts as a tap. A tap on a lit tile opens the level when stars suffice, the gate is among the
 * first three or the item6 flag is set; otherwise it opens the ChangYouPanel dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;


public class UIGateMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    public Image sceneImaege;
    public Material lightLogoMat;
    public int currentGateNum;
    public List<Sprite> allGateList;
    public GameObject[] starImage;
    public Text levelNum;
    public Material grayMask;
    public Image[] grayImage;
    public Sprite[] bottomOutlineImage;
    public Sprite[] levelTextBottom;
    public Image HeadfuHuo;
    public Sprite fuHuoImage;
    public GameObject starsGroup;
    public Text currentTotalStars;
    public Text targetTotalStars;
    public Image totalStarsSlash;
    public GameObject totalStarsNone;
    public Text changWanStars;
    public Image bossHead;
    public GameObject corner;
    public GameObject starParent;

    private int gateImageNum;
    private bool isLighten;
    private Image spriteSelf;
    private int _savedStarCount;//星级
    private int previousLevelNum;  //最后一关
    /// <summary>
    /// Static and therefore shared by every tile: each StartFun resets it to false and
    /// OpenClickLevel sets it to true.
    /// </summary>
    public static bool isClick;
    private int levelFirstNum;
    private int levelCount;
    private bool isUnlockedLevel = false;
    public Text text_TryPlay;
    private Vector2 startPos;
    private Vector2 endPos;
    private bool isClickLevelTexture;
    void Awake()
    {
        // Taken in Awake so the sprite list is ready before any tile's Start calls
        // ChangeGateImage.
        allGateList = UGUIManager.Instance.allGateList;
    }
    // Use this for initialization
	void Start () {
        starParent = transform.FindChild("Star").gameObject;
        
        StartFun();
	}

    /// <summary>
    /// Also runs again through ChangYouRefresh, which is why it first hides starsGroup and
    /// totalStarsNone before recomputing them.
    /// </summary>
    void StartFun()
    {
        
        starsGroup.SetActive(false);
        if (totalStarsNone != null)
        totalStarsNone.SetActive(false);

        isClick = false;
        spriteSelf = GetComponent<Image>();
        gateImageNum = ScrollGate.scrollIndex;
        
        levelFirstNum = ScrollGate.instance.currentLevelFirstNum;

        ChangeGateImage();
        
        // For example currentLevelFirstNum 2 and gate 3 give level 23, with previous level 22.
        levelNum.text = ((levelFirstNum * 10) + currentGateNum).ToString();
        previousLevelNum = int.Parse(levelNum.text) - 1;
        levelCount = int.Parse(levelNum.text);


        // Only a stored value of exactly 1 counts as unlocked; a missing key defaults to 0.
        isUnlockedLevel = PlayerPrefs.GetInt("Level_" + levelCount + "_Unlock", 0) == 1 ? true : false;
        updateSpecialLock(levelCount);
        // Every tenth level gets the corner marker and an endlessly shaking boss head;
        // UIGateCornerChange.isUnlocked is static, so the last boss tile set up decides its value.
        if (levelCount%10 == 0 && bossHead != null && corner != null)
        {
            corner.SetActive(true);
            UIGateCornerChange.isUnlocked = isUnlockedLevel;
            bossHead.gameObject.SetActive(true);
            bossHead.transform.DOShakeRotation(0.5f, 10, 10, 90f).SetLoops(-1, LoopType.Yoyo);
        }
        string levelStr = "Level_" + levelNum.text;
        _savedStarCount = GetSaveData.LevelStar(levelStr);
        Mask();
    }

    /// <summary>
    /// Can only turn an unlocked level back to locked: for levels 4, 14, 24 and 34 it stays
    /// unlocked only if the star total of levels 1–40 reaches TargetLevelStarsNum for that level.
    /// </summary>
    public void updateSpecialLock(int levelId)
    {
        if (!isUnlockedLevel) return;
        //world1-boss关卡特殊处理解锁条件
        if (levelId == 4 || levelId == 14 || levelId == 24 || levelId == 34)
        {
            int requireStar = UGUIManager.Instance.TargetLevelStarsNum(levelId);
            int worldStarCount = GetSaveData.WorldTotalStar(1, 40);
            if (worldStarCount >= requireStar)
            {
                isUnlockedLevel = true;
            }
            else
            {
                isUnlockedLevel = false;
            }
        }
    }

    public void ChangeGateImage()
    {
        // The list is indexed by level number minus one, so level 23 uses entry 22.
        grayImage[1].sprite = allGateList[levelFirstNum * 10 + currentGateNum - 1];

    }

    private void Mask()
    {
        // Checked after updateSpecialLock has run; the outline and text sprites change whether or
        // not the tile is lit.
        if (isUnlockedLevel)
        {
            MaskLight();
        }
        else if (levelCount == 1)
        {
            MaskLight();
        }
        ChangeOutlineColor();
    }


    private void MaskLight()
    {
        // The revival head icon appears for levels 1–10, or when either altar key for this level
        // holds "true".
        bool saveData_altar = PlayerPrefs.GetString("SingleLevelAltar_Level_" + levelCount.ToString()) == "true";
        bool saveData_alltar1 = PlayerPrefs.GetString("AllleLevelAltar_Level_" + levelCount.ToString()) == "true";
        if (levelCount <= 10 || saveData_altar || saveData_alltar1)
        {
            HeadfuHuo.sprite = fuHuoImage;
        }

        foreach (var image in grayImage)
        {
            image.material = null;
        }
        spriteSelf.material = null;
        if (bossHead != null)
        {
            bossHead.material = null;
        }

        isLighten = true;

        StarActive(_savedStarCount);

        // One plus the count of set unlock flags among levels 1–40; with flags set for levels 1–5
        // this gives 6, so only the tile for level 6 shows the star requirement below.
        int levelCounts = 1;
        for (int i = 1; i < 41;i++ )
        {
            levelCounts += PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }


        // Once "Level5Multiply_40" is 1, no tile shows the star requirement.
        bool acheiveLevel5 = PlayerPrefs.GetInt("Level5Multiply_" + 40) == 1 ? true : false;


        // The first three gates on each page always get the lit logo material.
        if (currentGateNum <= 3)
        {
            sceneImaege.material = lightLogoMat;
        }
        if(levelCounts == levelCount && !acheiveLevel5)
        {
            sceneImaege.material = lightLogoMat;
            bool itemAcheive6 = PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true";
            if (itemAcheive6)
            {
                changWanStars.gameObject.SetActive(false);
            }else{
                // Gates 1–3 never show the star counter, matching the star check that
                // OnPointerClick skips for them.
                if (currentGateNum > 3)
                {
                    starsGroup.SetActive(true);
                }

                int currentStars = GetSaveData.totalStar;
                int requireStars = UGUIManager.Instance.TargetLevelStarsNum(levelCount);
                currentTotalStars.text = currentStars.ToString();
                targetTotalStars.text = requireStars.ToString();
                // A shortfall turns both numbers and the slash red and shows totalStarsNone.
                if (currentStars < requireStars)
                {
                    currentTotalStars.color = Color.red;
                    targetTotalStars.color = Color.red;
                    totalStarsSlash.color = Color.red;
                    totalStarsNone.SetActive(true);
                }
            }
            
        }
       
    }

    public void StarActive(int num)
    {
        for (int i = 0; i < num; i++)
        {
            starImage[i].SetActive(true);
        }
    }

    void ChangeOutlineColor()
    {
        spriteSelf.sprite = bottomOutlineImage[levelFirstNum];
        grayImage[0].sprite = levelTextBottom[levelFirstNum];
    }


    /// <summary>
    /// Acts only when the last release was a tap, so dragging the scroll view over a tile does not
    /// open its level.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (isClickLevelTexture)
        {
            int requireStar = UGUIManager.Instance.TargetLevelStarsNum(levelCount);
            int currentStar = GetSaveData.WorldTotalStar(1, 40);
            bool itemAcheive6 = PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true";
            if (isLighten)
            {
                if (itemAcheive6)
                {
                    OpenClickLevel();
                }
                else
                {
                    // Gates 1–3 of a page bypass the star requirement.
                    if (currentStar >= requireStar || currentGateNum <= 3)
                    {
                        OpenClickLevel();

                    }
                    else
                    {

                        UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.ChangYouPanel);
                        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
                    }
                }
            }
            else
            {
                //添加错误声
                UnitySingleton<MainMenuSFX>.Instance.PlayErrorSfx();
            }
        }
    }

    private void OpenClickLevel()
    {
        // A true result from TryConsumeVit stops the launch here, before any state changes.
        if (UnitySingleton<GameManager>.Instance.TryConsumeVit(levelCount))
        {
            return;
        }

        isClick = true;
        ScrollGate.scrollIndex = 0;

        StartCoroutine(LoadLevel());
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
        //添加新手引导记录
        PlayerPrefs.SetInt("TutorialViewCount", 2);
    }
    public void OnPointerDown(PointerEventData data)
    {
        // Uses Input.mousePosition rather than the event data, so the 7-pixel threshold in
        // OnPointerUp is measured in screen pixels.
        startPos = Input.mousePosition;
    }
    public void OnPointerUp(PointerEventData data)
    {
        endPos = Input.mousePosition;
        float distance_x = Mathf.Abs(startPos.x - endPos.x);
        float distance_y = Mathf.Abs(startPos.y - endPos.y);

        // For example a release 5 pixels right and 9 pixels down of the press is not a tap,
        // because 9 exceeds 7.
        if (distance_x > 7f || distance_y > 7f)
        {
            isClickLevelTexture = false;
        }
        else
        {
            isClickLevelTexture = true;
        }

        
    }

    /// <summary>
    /// Waits one second behind the mask canvas, loads "level_" plus the displayed number, such as
    /// "level_23", and then records a statistics event.
    /// </summary>
    private IEnumerator LoadLevel()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(1f);

        //获取是否是第一次登入
        bool isIntroLevelIntoFist = PlayerPrefs.GetInt("introLevelIntoFist") == 1 ? false : true;
            Application.LoadLevel("level_" + levelNum.text);

        UnityHelper.Unity_EventStatistics("游戏关卡启动");

    }

    /// <summary>
    /// OnDisable removes the handler under the same item6 condition, so the flag's value at disable
    /// time decides whether it is removed.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetString("com.alvara.manuganu2.item6") != "true")
        {
            UGUIManager.MoveGateChangYouPanel += ChangYouRefresh;
        }
    }

    private void OnDisable()
    {
        if (PlayerPrefs.GetString("com.alvara.manuganu2.item6") != "true")
        {
            UGUIManager.MoveGateChangYouPanel -= ChangYouRefresh;
        }
    }

    /// <summary>
    /// Reruns the whole setup so lock state, stars and the requirement display reflect the latest
    /// saved data.
    /// </summary>
    public void ChangYouRefresh()
    {
        
        StartFun();
    }
}
