/*
 * Runs the level results dialog. On Start it reads the finish flag, level id and star totals from
 * GameManager, saved prefs and UGUIManager, and reorders the three objective rows by weight. A
 * finished level then plays its sequence through several coroutines running at once; otherwise
 * Update slides the rows in, stepping on real time. Every slide and fade goes through TweenPos,
 * whose direction follows the shared isBack flag, so PlayBackwords replays the same motions in
 * reverse. CallPanel must run before the star code, because it counts starsLength, and the
 * canLoadNextLevel value set in Start decides what the next-level button does.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///<summary>
/// 关卡结束分数结算界面
/// </summary>
public class EndPanel : BaseDialog
{
    //游戏成功界面

    //界面动画子物体
    public Transform[] childTrans;
    // 界面主背景板
    public Transform mainBackground;
    // 1 临时占位 2 临时占位3 主背景最终 4 临时占位5 礼包最终6 临时占位
    public Transform[] targetPos;
    /// <summary>
    /// Star icons in earning order; StarsFXCurrent and StarAppear index them from 0 up to the star
    /// count, which CallPanel keeps between 0 and 3.
    /// </summary>
    public Transform[] stars;
    public Transform[] starsLight;
    /// <summary>
    /// Extra effect shown only when the star animation ends on the third star.
    /// </summary>
    public Transform threeStars;
    //滑进动画曲线
    public AnimationCurve animPos;
    //滑出动画曲线
    public AnimationCurve animBack;
    //音效
    public AudioClip sfx;
    //音效
    public AudioClip _buttonClick;
    // 黄金宝箱panel
    public Transform keyTotal;
    /// <summary>
    /// Shown by StarFX when a level that is a multiple of 5 lacks the stars to unlock the next one.
    /// </summary>
    public Transform levelFailure;
    // 蓝球数量父物体
    public GameObject blueCoinFatherObj;
    // 蓝球数量Text
    public Text currentCoinNum;
    // 双倍标志图片
    public Image doubleImage;
    // 蓝球数量计分音效
    public AudioClip audioScore;
    // 礼包界面
    public GameObject giftPanel;

    // 提示失败文本
    public Text smallLevelFalText;

    /// <summary>
    /// Copy of GameManager.reachFinish; picks the coroutine path or the Update path in Start, and
    /// the close path in PlayBackwords.
    /// </summary>
    private bool isEnd = false;
    /// <summary>
    /// False plays TweenPos moves as From (slide in); true plays them forward to the target (slide
    /// out).
    /// </summary>
    private bool isBack = false;
    /// <summary>
    /// Curve used by every TweenPos move; it starts as animPos, and PlayBackwords switches it to
    /// animBack before tweening.
    /// </summary>
    private AnimationCurve animCurve;

    private float timeAtLastFrame = 0f;        // The editor time at the last frame. Used for calculating deltaTime.
    private float timeAtCurrentFrame = 0f;    // The editor time at the current frame. Used for calculating deltaTime.
    private float deltaTime = 0f;            // Timeinterval between the last frame and the current frame
    private float progressTime = 0f;    // Used to control TextArray Movement

    /// <summary>
    /// While true, Update reveals one more child every 0.13 s of real time and clears the flag
    /// after the third child.
    /// </summary>
    private bool isPause = false;
    /// <summary>
    /// True holds the gift panel back until the end of the Update sequence; false moves it on every
    /// step.
    /// </summary>
    private bool isPauseGiftBag = false;

    private bool isClickBackwords = false;
    /// <summary>
    /// Objectives saved as succeeded for this level, counted in CallPanel, so 0 to 3.
    /// </summary>
    private int starsLength = 0;
    /// <summary>
    /// Stars held before this play; StarFX only animates the stars above this number.
    /// </summary>
    private int oldStarsLength = 0;
    /// <summary>
    /// Decides whether LoadNextLevel loads the level or opens the gift dialog.
    /// </summary>
    private bool canLoadNextLevel = false;  // 是否可以加载下一关卡
    private int levelNum;
    /// <summary>
    /// Static flag, true while the panel is open; the button handlers and OnDestroy clear it.
    /// </summary>
    public static bool isEndPanelOn = false;
    public static int nextBigLevelText = 0;//下个大关卡升级获得的文本提示

    public GameObject _objective_1_Root;
    public GameObject _objective_2_Root;
    public GameObject _objective_3_Root;
    /// <summary>
    /// Child index Update revealed last; -1 means the sequence has not started.
    /// </summary>
    private int indexAdd = -1;

    /// <summary>
    /// Stops repeated "continue" clicks from opening more than one GamePanel.
    /// </summary>
    private bool backwardsButtonOn = false;//“继续游戏”按钮被点击后检测标志。

    /// <summary>
    /// Base weights keep the rows in order 1, 2, 3 unless Start (+6 for an active objective) or
    /// CallPanel (+3 for a success) raise them.
    /// </summary>
    private int _objective_1_Weight = 3;
    private int _objective_2_Weight = 2;
    private int _objective_3_Weight = 1;
    /// <summary>
    /// Start replaces these with the rows' scene positions, which serve as three fixed slots for
    /// the sort.
    /// </summary>
    private Vector3 _objective_1_Point = new Vector3(-304, -100, 0);
    private Vector3 _objective_2_Point = new Vector3(-4, -55, 0);
    private Vector3 _objective_3_Point = new Vector3(-55, -91, 0);

    /// <summary>
    /// Raised with true by ClickBackwords.
    /// </summary>
    public static Action<bool> TutorialsDisplay = null; // 新手教程显示与否操作

    /// <summary>
    /// Raised with true when the panel opens and with false in PlayBackwords.
    /// </summary>
    public static event Action<bool> OnPauseTheGame;

    public static event Action RevivePanelClose; // 复活界面关闭

    /// <summary>
    /// Stars required for the next level, from UGUIManager; compared with collectNum below.
    /// </summary>
    private int targetNum = 0;
    private int collectNum = 0;

    //个游类型判断
    private bool isIGType = false;

    void Awake()
    {
        
    }

    void Start()
    {
		UnitySingleton<GameManager>.Instance.isShowPause = true;
        refreshVit();
        isEndPanelOn = true;
        isBack = false;
        // Marks the countdown finished so the guard in ClickBackwords can pass.
        GamePanel.isCountDownFinish = true;
		animCurve = animPos;
        isEnd = UnitySingleton<GameManager>.Instance.reachFinish; //结算界面判断是否通关
		// Baseline for the first real-time delta in Update.
		timeAtLastFrame = Time.realtimeSinceStartup;
        doubleImage.gameObject.SetActive(false);

        levelNum = UnitySingleton<GameManager>.Instance.levelId;

        // 计算指定关卡应当拥有的星数 
        targetNum = UGUIManager.Instance.TargetLevelStarsNum(levelNum + 1);
        // 计算出当前拥有的总星数
        collectNum = GetSaveData.WorldTotalStar(1, 40);

        // Slots are read before CallPanel moves any row, so they hold the rows' original places.
        _objective_1_Point = _objective_1_Root.transform.localPosition;
        _objective_2_Point = _objective_2_Root.transform.localPosition;
        _objective_3_Point = _objective_3_Root.transform.localPosition;
        // An active objective gets +6, so active ones outrank inactive ones; for example an active
        // time objective goes from 3 to 9.
        if (UnitySingleton<GameManager>.Instance.objective_Time)
        {
            _objective_1_Weight += 6;
        }
        if (UnitySingleton<GameManager>.Instance.objective_BlueCoin)
        {
            _objective_2_Weight += 6;
        }
        if (UnitySingleton<GameManager>.Instance.objective_RedCoin)
        {
            _objective_3_Weight += 6;
        }
        //个游类型判断
        if (UnityHelper.Current_SIMCardType == "CT")
        {
            isIGType = false;
        }
        // The main background slides in through TweenPos, which at this point still uses animPos.
        TweenPos(mainBackground, targetPos[3].position, 0.4f, 0.4f, Ease.InCirc);
        oldStarsLength = UIInGameInstantiate.instance.oldStarsNum;

        // Must come before the star code below, since it sets starsLength.
        CallPanel();

        if (isEnd)
        {
            if (levelNum == 40)
            {
                canLoadNextLevel = true;
            }

            // 当当前拥有星数大于等于targetNum时  canLoadNextLevel = true;     小于时 canLoadNextLevel = false
            if (collectNum >= targetNum)
            {
                canLoadNextLevel = true;
            }
            else
            {
                canLoadNextLevel = false;
            }
            // From here the flags can only raise canLoadNextLevel: a saved chapter flag unlocks
            // levels 1–10, 11–20, 21–30 or 31–40.
            if (levelNum > 0 && levelNum < 11) //第一章
            {
                if (PlayerPrefs.GetInt("chapter1") == 1)
                {
                    canLoadNextLevel = true;
                }
            }
            else if (levelNum > 10 && levelNum < 21) //第二章
            {
                if (PlayerPrefs.GetInt("chapter2") == 1)
                {
                    canLoadNextLevel = true;
                }
            }
            else if (levelNum > 20 && levelNum < 31) //第三章
            {
                if (PlayerPrefs.GetInt("chapter3") == 1)
                {
                    canLoadNextLevel = true;
                }
            }
            else if (levelNum > 30 && levelNum < 41)   //第四章
            {
                if (PlayerPrefs.GetInt("chapter4") == 1)
                {
                    canLoadNextLevel = true;
                }
            }

            //小关卡不上锁
            if ((levelNum + 1) % 10 <= 3)
            {
                // Holds for levels ending in 9, 0, 1 or 2; for example levelNum 11 gives 12 % 10 =
                // 2, so the next level always loads.
                canLoadNextLevel = true;
            }

            // The slide-in, stars, coin count and gift panel run as separate coroutines, each
            // timed by its own delays.
            StartCoroutine(ChildMove(targetPos[0].position, 0.4f, Ease.OutCubic));
            StartCoroutine(StarFX());
            StartCoroutine(BlueCoinTotal());
            // 当非个游sim卡的情况下才会有礼包弹窗，否则没有礼包弹窗，这样就不执行该协程
            if (!isIGType)
            {
                StartCoroutine(GiftPanelMoveEnd());
            }
        }
        else
        {
            // Without a finish, Update slides the rows in and the earned stars appear at once with
            // no animation.
            isPause = true;
            isPauseGiftBag = true;
            StarAppear(starsLength);
        }
       

        // Listeners are told the game is paused; PlayBackwords later raises the same event with
        // false.
        if (OnPauseTheGame != null)
        {
            OnPauseTheGame(true);
        }
        if (RevivePanelClose != null)
        {
            RevivePanelClose();
        }
        PlayFX();
    }

    // 确保在event player pref 被修改为1后刷新panel。
    public void refreshVit()
    {
        // A value of 1 means the guide is pending; storing 2 before opening it means it opens only
        // once.
        int isOpen = PlayerPrefs.GetInt("isOpenVitGuide", 0);
        if (isOpen == 1)
        { // 如果体力充能引导内容未被展示过
            isOpen = 2;  // 标记"会话性内容已展示过"
            PlayerPrefs.SetInt("isOpenVitGuide", isOpen);
            PlayerPrefs.SetInt("showFrom", 2);
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.VitGuidePanel);  // 展示体力充能引导内容
        }
    }

    void Update()
    {
        if (isPause)
        {
            // Don't set time 0, there are mechanisms that using time to Debug
            // Keep unity engine using time to run
            timeAtCurrentFrame = Time.realtimeSinceStartup;
            // realtimeSinceStartup ignores Time.timeScale, so the steps keep running even when the
            // time scale is 0.
            deltaTime = timeAtCurrentFrame - timeAtLastFrame;
            timeAtLastFrame = Time.realtimeSinceStartup;

            progressTime += deltaTime;

            // Once more than 0.13 s has built up, the next child is shown, so three children take
            // about 0.39 s.
            if (progressTime > 0.13f)
            {
                progressTime = 0;
                indexAdd++;

                // When closing, the children are already active and are only moved.
                if (!isBack)
                {
                    childTrans[indexAdd].gameObject.SetActive(true);
                }
                TweenPos(childTrans[indexAdd], targetPos[0].position, 0.6f, 0.6f, Ease.OutCubic);
                if (!isPauseGiftBag && !isIGType)
                {
                    TweenPos(giftPanel.transform, targetPos[4].position, 0.15f, 0.13f, Ease.OutCubic);
                }
                // The sequence stops after child index 2; a gift panel that was held back appears
                // only now.
                if (indexAdd >= 2)
                {
                    if (isPauseGiftBag && !isIGType)
                    {
                        //zy 000  zy003  取消游戏内核弹
	                    if( UnityHelper.Current_GameID != "zy003" )
	                    {
                        	giftPanel.SetActive(true);
	                    }
                        TweenPos(giftPanel.transform, targetPos[4].position, 0.5f, 0.2f, Ease.OutCubic);
                    }

                    isPause = false;
                    indexAdd = -1;
                }
            }
        }

    }

    IEnumerator BlueCoinTotal()
    {
        // Scaled-time wait, so the coin count starts after the slide-in has begun.
        yield return new WaitForSeconds(1.0f);
        blueCoinFatherObj.SetActive(true);
        blueCoinFatherObj.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        currentCoinNum.text = "0";
        var multiple = 1;
        //尝试获取双倍道具购买情况
        if (ItemManager.instance.mDoubleGoldCoinType == ItemManager.DoubleGoldCoinType.DoubleGoldCoin)
        {
            multiple = 2;
            doubleImage.gameObject.SetActive(true);
            doubleImage.transform.DOScale(0.8f, 0.4f).SetLoops(-1, LoopType.Yoyo);
        }
        var count = UnitySingleton<GameManager>.Instance.blueStoneCount;
        // The double coin item doubles the shown total: 7 coins show 14.
        var coinNum = Mathf.RoundToInt(count * multiple);
        var scoreSpeed = 1;
        // Large totals count by 2; for example 60 coins finish in 30 frames instead of 60.
        if (coinNum > 50)
        {
            scoreSpeed *= 2;
        }

        float score = 0;
        // One step per frame, and the score sound plays on each step.
        while (score < coinNum)
        {
            currentCoinNum.text = score.ToString();
            yield return null;
            score += scoreSpeed;
            if (audioScore)
            {
                UnitySingleton<AudioManager>.Instance.PlaySFX(audioScore, SoundType.SFX, 1f, 1f, false);
            }
        }
        // Sets the exact total, since the loop leaves the text on the last value below coinNum.
        currentCoinNum.text = coinNum.ToString();
        yield return null;
    }

    IEnumerator ChildMove(Vector3 targetPos, float yieldTime, Ease type)
    {
        // PlayBackwords calls this with zero delay to reverse the rows.
        yield return new WaitForSeconds(yieldTime);

        var num = childTrans.Length;
        for (int i = 0; i < num; i++)
        {
            // Index 2 is not moved or activated by this loop.
            if (i == 2)
            {
                continue;
            }

            childTrans[i].gameObject.SetActive(true);

            TweenPos(childTrans[i], targetPos, 0.6f, 0.6f, type);
            // Child 4 is set inactive on each step, whatever the stored value.
            if (PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true")
            {
                childTrans[4].gameObject.SetActive(false);
            }
            else
            {
                childTrans[4].gameObject.SetActive(false);
            }
            // Rows are 0.13 s apart, the same interval Update uses.
            yield return new WaitForSeconds(0.13f);
        }
    }

    IEnumerator GiftPanelMoveEnd()
    {
        // The gift panel arrives 0.7 s after Start.
        yield return new WaitForSeconds(0.7f);
	    //zy 000  zy003  取消游戏内核弹
	    if( UnityHelper.Current_GameID != "zy003" )
	    {
        	giftPanel.SetActive(true);
	    }
        TweenPos(giftPanel.transform, targetPos[4].position, 0.5f, 0.2f, Ease.OutCubic);
    }

    void TweenPos(Transform trans, Vector3 targetPosition, float duration, float alphaDuration, Ease easeType)
    {
        // Only the vertical position changes: the path keeps the object's x and takes the target's
        // y; for example an object at (100, 50) with a target y of 300 moves along y only.
        var path = new Vector3(trans.position.x, targetPosition.y, 0);
        // From() starts at the path and ends at the current spot (slide in); without it the object
        // moves to the path (slide out).
        if (!isBack)
        {
            // SetUpdate(..., true) makes the tween ignore Time.timeScale.
            trans.DOMove(path, duration, false).SetUpdate(UpdateType.Normal, true).SetEase(animCurve).From();
        }else{
            trans.DOMove(path, duration, false).SetUpdate(UpdateType.Normal, true).SetEase(animCurve);
        }
        // An existing CanvasGroup fades out to 0; a newly added group fades in from 0 to its
        // default alpha.
        if (trans.GetComponent<CanvasGroup>() != null)
        {
            trans.GetComponent<CanvasGroup>().DOFade(0, alphaDuration).SetUpdate(UpdateType.Normal, true).SetEase(easeType);
        }
        else
        {
            trans.gameObject.AddComponent<CanvasGroup>().DOFade(0, alphaDuration).SetUpdate(UpdateType.Normal, true).From().SetEase(easeType);
        }
    }

    IEnumerator StarFX()
    {
        // Unlocks the next level through GameManager before any star is shown.
        UnitySingleton<GameManager>.Instance.SetNextLevelUnLock();
        var starsNum = starsLength;
        // Three cases: no earlier stars animates all stars; equal or fewer new stars shows the old
        // ones at once; more new stars shows the old ones, then animates only the gain.
        if (oldStarsLength <= 0)    // 原有星星数量为0
        {
            yield return new WaitForSeconds(0.55f);
            StartCoroutine(StarsFXCurrent(0, starsNum));
            yield return new WaitForSeconds(starsNum * 0.35f);
        }
        else if (oldStarsLength >= starsNum)    // 现有星星数量小于等于原有星星数
        {
            yield return null;
            StarAppear(oldStarsLength);
            yield return new WaitForSeconds(0.39f);
        }
        else if (oldStarsLength < starsNum)     // 现有星星数量大于原有星星数,例如原有2星，现在3 星
        {
            // Example: old 1, new 3 shows star 0 now, waits 0.55 s, then animates stars 1 and 2
            // over 0.7 s.
            StarAppear(oldStarsLength);
            yield return new WaitForSeconds(0.55f);
            StartCoroutine(StarsFXCurrent(oldStarsLength, starsNum));
            yield return new WaitForSeconds((starsNum - oldStarsLength) * 0.35f);
        }

        // 玩家在拥有长佑礼包时，不显示開启金库
        bool isWelmeRiaGift = PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true";

        // 如果游戏未完成40个关卡
        if (levelNum < 40 && !isWelmeRiaGift)
        {
            // 打开了关卡倍数开关
            bool bigGateOpen = PlayerPrefs.GetInt("Level5Multiply_" + levelNum) == 1;
            // 可以解锁钥匙和金库，只有关卡整除5才会有钥匙和金库
            if (!bigGateOpen && collectNum >= targetNum && (levelNum % 5) == 0)
            {
                // The key panel needs the stars, a multiple-of-5 level and the multiply flag not
                // set.
                keyTotal.gameObject.SetActive(true);
            }
            /// 关卡失败
            // 当是失败时，并且星星数不符合解锁下一关卡的数量时
            if (!canLoadNextLevel && (collectNum < targetNum))
            {
                // Multiples of 5 show the failure panel; other levels show how many stars are
                // missing.
                if ((levelNum % 5) == 0)
                {
                    levelFailure.gameObject.SetActive(true);
                }
                else
                {
                    yield return new WaitForSeconds(0.6f);
                    smallLevelFalText.gameObject.SetActive(true);
                    smallLevelFalText.DOFade(1, 0.5f);
                    // Example: 25 collected of 30 needed gives 5.
                    var number = targetNum - collectNum;

                    if (UILocalization.instance.currentLanguage == "zh_cn")
                    {
                        smallLevelFalText.text = "星星数为 <Color=Yellow>" + collectNum + " / " + targetNum + "</Color> \n还差  <Color=Yellow>" + number.ToString() + "</Color> 颗星星解锁下一关卡！";
                    }
                    else
                    {
                        smallLevelFalText.text = "English英语本地化提示";
                    }
                }
            }
        }
    }

    IEnumerator StarsFXCurrent(int startNum, int endNum)
    {
        // Pitch rises by 0.25 per star, so the stars play at 1.1, 1.35 and 1.6.
        var pitch = 0.85f;
        for (int i = startNum; i < endNum; i++)
        {
            pitch += 0.25f;
            stars[i].gameObject.SetActive(true);
            stars[i].DOScale(2.5f, 0.3f).From().SetEase(Ease.OutQuint).SetUpdate(true);
            UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1.0f, pitch, true);
            // Each star takes 0.4 s: it pops in, then its glow starts looping 0.1 s later.
            yield return new WaitForSeconds(0.1f);
            starsLight[i].gameObject.SetActive(true);
            starsLight[i].GetComponent<Image>().DOFade(0.3f, 1).SetLoops(-1, LoopType.Yoyo);
            yield return new WaitForSeconds(0.3f);
        }

        // The three-star effect plays only if the animation ends on the third star.
        if (endNum == 3)
        {
            threeStars.gameObject.SetActive(true);
            threeStars.DOScale(1.5f, 0.3f).From().SetEase(Ease.OutQuint).SetUpdate(true);
        }

    }

    // 星星数是starCount 时，显示出星星
    void StarAppear(int starCount)
    {
        for (int i = 0; i < starCount; i++)
        {
            stars[i].gameObject.SetActive(true);
        }
    }

    // 判断到底怎么排序
    void CallPanel()
    {
        // Success flags are read from prefs keyed by level name; a missing key counts as not met.
        bool Condition1 = PlayerPrefs.GetInt(UnitySingleton<GameManager>.Instance.levelName + "_Objective_1_Success", 0) == 1 ? true : false;
        bool Condition2 = PlayerPrefs.GetInt(UnitySingleton<GameManager>.Instance.levelName + "_Objective_2_Success", 0) == 1 ? true : false;
        bool Condition3 = PlayerPrefs.GetInt(UnitySingleton<GameManager>.Instance.levelName + "_Objective_3_Success", 0) == 1 ? true : false;
        // A success adds 3 to the row's weight and one star.
        if (Condition1)
        {
            _objective_1_Weight += 3;
            starsLength++;
        }
        if (Condition2)
        {
            _objective_2_Weight += 3;
            starsLength++;
        }
        if (Condition3)
        {
            _objective_3_Weight += 3;
            starsLength++;
        }

        // Analytics get the final star count.
        LevelEventFilter(starsLength);
        SortObjectiveGameObjectsRoots();
    }

    void SortObjectiveGameObjectsRoots()
    {
        Dictionary<GameObject, int> _objectiveGameObjectsRootsDic = new Dictionary<GameObject, int>(3);
        _objectiveGameObjectsRootsDic.Add(_objective_1_Root, _objective_1_Weight);
        _objectiveGameObjectsRootsDic.Add(_objective_2_Root, _objective_2_Weight);
        _objectiveGameObjectsRootsDic.Add(_objective_3_Root, _objective_3_Weight);

        var list = _objectiveGameObjectsRootsDic.ToList();
        // Sorts by weight, highest first.
        list.Sort((firstPair, nextPair) =>
        {
            return nextPair.Value.CompareTo(firstPair.Value);
        }
        );

        // The heaviest row goes to slot 1; for example an active, met objective 3 (1+6+3=10) goes
        // above objective 1 (3) and objective 2 (2).
        GameObject _maxWeightKey = list.ElementAt(0).Key;
        _maxWeightKey.transform.localPosition = _objective_1_Point;

        GameObject _middleWeightKey = list.ElementAt(1).Key;
        _middleWeightKey.transform.localPosition = _objective_2_Point;

        GameObject _minWeightKey = list.ElementAt(2).Key;
        _minWeightKey.transform.localPosition = _objective_3_Point;
    }

    // 后退返回到陷阱界面（页面关闭动画）
    public void PlayBackwords()
    {
        // Set first so that every TweenPos call below moves forward instead of From.
        isBack = true;
        // The path matches Start: Update reverses the rows when there was no finish, ChildMove
        // when there was.
        if (!isEnd)
        {
            isPause = true;
            // The gift panel moves on every Update step while closing.
            isPauseGiftBag = false;
        }
        else
        {
            StartCoroutine(ChildMove(targetPos[0].position, 0.0f, Ease.InCubic));
        }
        // The back curve must be in place before the background tween starts.
        animCurve = animBack;
        TweenPos(mainBackground, targetPos[3].position, 0.4f, 0.5f, Ease.OutCirc);

        if (OnPauseTheGame != null)
        {
            OnPauseTheGame(false);
        }
        PlayFX();
        // 当通过按返回按钮来关闭该页面时，调用DestoryEndPanel函数来销毁掉该页面。原始设计，返回上一页的陷阱页面。
        DestoryEndPanel();
    }

    // 继续游戏
    public void ClickBackwords()
    {
        isEndPanelOn = false;
        #region 事件统计-“暂停后点击“继续游戏”的次数”
        UnityHelper.Unity_EventStatistics("暂停后点击“继续游戏”的次数");
        #endregion
        /// 当点击了”继续游戏“时，游戏倒计时会重新开始；当没有点击时，倒计时不会重新开始；
        if (GamePanel.isCountDownFinish && !backwardsButtonOn )
        {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GamePanel, true);
            StartCoroutine(DalyDestorySelf());
            UnityHelper.Switch = true;
         
            if (TutorialsDisplay != null)
            {
                TutorialsDisplay(true);     //游戏暂停教程UI显示 重置图片可见操作
            }
            // Set after the hand-off so later clicks do nothing.
            backwardsButtonOn = true;
        }        
    }

	// 当点击继续游戏时，延迟0.2秒关闭游戏失败界面。避免与timescale=0先后顺序相关问题。
	IEnumerator DalyDestorySelf()
	{
		// The panel is hidden 0.2 s later, after GamePanel has opened.
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive( false );
		UnitySingleton<GameManager>.Instance.isShowPause = false;
	}

    void OnEnable()
    {
        // Subscriptions pair with OnDisable, so a hidden panel no longer reacts to the pause or
        // refresh events.
        UGUIManager.PausePanel += PlayBackwords;
        UGUIManager.EndPanelButtonRefresh += ChangeButtonColor;
    }

    void OnDisable()
    {
        UGUIManager.PausePanel -= PlayBackwords;
        UGUIManager.EndPanelButtonRefresh -= ChangeButtonColor;
    }

    void OnDestroy()
    {
        isEndPanelOn = false;
    }

    void ChangeButtonColor()
    {
        // Swaps which of the two buttons is visible: child 4 hidden, child 3 shown.
        childTrans[4].gameObject.SetActive(false);
        childTrans[3].gameObject.SetActive(true);
    }

    #region // 按钮按下，按钮响应
    // 重新开始游戏
    public void RestartGame()
    {
		UnitySingleton<GameManager>.Instance.isShowPause = false;
        #region 体力充能体系
        // TryConsumeVit returning true ends the restart here.
        if (UnitySingleton<GameManager>.Instance.TryConsumeVit(UnitySingleton<GameManager>.Instance.levelId))
        {
            return; // 理论上，当进入到pause界面时体力不可能不够，如果没有体力，则一定无法进入pause界面。
        }
        #endregion
        // For these four level names the stored "Reduction" value is reset to "0".
        if (Application.loadedLevelName == "Level_31" || Application.loadedLevelName == "Level_28" || Application.loadedLevelName == "Level_16" || Application.loadedLevelName == "Level_33")
        {
            Debug.Log("RestartGame");
            PlayerPrefs.SetString("Reduction", "0");
        }

        // The level number comes after the '_'; int.Parse throws if that part is not a number, and
        // a name without '_' fails on the index.
        string[] nameParts = Application.loadedLevelName.Split('_');
        int levelnum = int.Parse(nameParts[1]);
        // For levels 4 to 9, with TryPlay set, a restart is recorded; LoadMainMenu deletes that
        // key.
        if (levelnum > 3 && levelnum < 10 && (PlayerPrefs.GetInt("TryPlay")) == 1)
        {
            PlayerPrefs.SetInt("RestartGame", 1);
        }

        CheckPointTrigger.ResurrectionPointsSwitch = false;
        isEndPanelOn = false;
        // Time scale goes back to 1 before the restart.
        Time.timeScale = 1f;
        StartCoroutine(RestartGameMask());
    }

    // 重启遮罩
    IEnumerator RestartGameMask()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        // The mask opens before the yield, and the restart is requested after it.
        yield return new WaitForSeconds(0f);
        UnitySingleton<GameManager>.Instance.RestartLevel();
    }

    // 回到主菜单
    public void LoadMainMenu()
    {
        UnitySingleton<GameManager>.Instance.isShowPause = false;
        if (Application.loadedLevelName == "Level_31" || Application.loadedLevelName == "Level_28" || Application.loadedLevelName == "Level_16" || Application.loadedLevelName == "Level_33")
        {
            Debug.Log("LoadMainMenu");
            PlayerPrefs.SetString("Reduction", "0");
        }
        CheckPointTrigger.ResurrectionPointsSwitch = false;
        isEndPanelOn = false;
        #region 事件统计-"暂停后点击“返回主菜单”的次数"
		UnityHelper.Unity_EventStatistics("暂停后点击“返回主菜单”的次数");
        #endregion
        Time.timeScale = 1f;
        // Called with the current level id and false before the menu loads.
        UnitySingleton<GameManager>.Instance.isFailBuyRoleGuide(UnitySingleton<GameManager>.Instance.levelId, false);
        StartCoroutine(MainMenuMask());
        if (PlayerPrefs.GetInt("RestartGame") != 0)
        {
            PlayerPrefs.DeleteKey("RestartGame");
        }
    }

    // 主菜单遮罩
    IEnumerator MainMenuMask()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(0f);
        UnitySingleton<GameManager>.Instance.LoadMainMenu();
    }

    // 出胜利界面后点击下一关按钮触发事件
    // 加载下一关卡
    public void LoadNextLevel()
    {
        // When the next level is locked, the gift dialog opens instead of loading.
        if (canLoadNextLevel)
        {
            #region 体力充能体系
            // Energy is checked for the next level id, not the current one.
            if (UnitySingleton<GameManager>.Instance.TryConsumeVit(UnitySingleton<GameManager>.Instance.levelId + 1))
            {
                return; // 理论上，当进入到pause界面时体力不可能不够，如果没有体力，则一定无法进入pause界面。
            }
            #endregion
            if (Application.loadedLevelName == "Level_31" || Application.loadedLevelName == "Level_28" || Application.loadedLevelName == "Level_16" || Application.loadedLevelName == "Level_33")
            {
                Debug.Log("LoadNextLevel");
                PlayerPrefs.SetString("Reduction", "0");
            }
            CheckPointTrigger.ResurrectionPointsSwitch = false;
            isEndPanelOn = false;
            UnityHelper.Switch = false;
            Time.timeScale = 1f;
            StartCoroutine(NextLevelMask());
        }
        else
        {
            // Sets UGUIManager.isGame before the gift dialog opens.
            UGUIManager.isGame = true;
            AllLevelGiftBag();
        }

    }

    // 产品需求,总共40关时打开全关卡礼包.
    // i.e.类似触发通关第10关如有购买礼包的购买操作则通关后进入01章的下一关卡，若无操作则关闭礼包置入10关并进入菜单画面
    public void AllLevelGiftBag()
    {
        UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.WelmeRiaPanel);
    }

    // 下一关遮罩
    IEnumerator NextLevelMask()
    {
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false);
        yield return new WaitForSeconds(0f);
        UnitySingleton<GameManager>.Instance.LoadNextLevel();
    }
    #endregion

    // 播放音效
    private void PlayFX()
    {
        UnitySingleton<AudioManager>.Instance.PlaySFX(_buttonClick, SoundType.SFX, 1, 1, true);
    }

    #region // 事件判断
    // 通关获得不同星数的维度统计
    void LevelEventFilter(int StarCount)
    {
        // The level number is read from the scene name "Level_N".
        int CurrentNum = int.Parse(Application.loadedLevelName.Replace("Level_", string.Empty));
        float splitnum = (float)CurrentNum / 5;
        int ChapterSelect = 0;
        // Chapters are blocks of 5 levels: level 7 gives 1.4, then chapter 2; level 10 divides
        // evenly and gives chapter 2.
        if (splitnum > 1 && CurrentNum % 5 != 0)
        {
            ChapterSelect = ((int)splitnum) + 1;
        }
        else if (CurrentNum % 5 != 0)
        {
            // Levels 1 to 4: CompareTo gives a positive value here, since splitnum is below
            // float.MaxValue.
            ChapterSelect = (float.MaxValue).CompareTo(splitnum);
        }
        else
        {
            ChapterSelect = (int)splitnum;
        }

        // Maps levels 6–40 to their place in a 5-level block; for example 12 becomes 2. Levels 1
        // to 5 keep their own number.
        float levelInChapter = CurrentNum;
        if (levelInChapter == 6 || levelInChapter == 11 || levelInChapter == 16 || levelInChapter == 21 || levelInChapter == 26 || levelInChapter == 31 || levelInChapter == 36)
        {
            levelInChapter = 1;
        }
        else if (levelInChapter == 7 || levelInChapter == 12 || levelInChapter == 17 || levelInChapter == 22 || levelInChapter == 27 || levelInChapter == 32 || levelInChapter == 37)
        {
            levelInChapter = 2;
        }
        else if (levelInChapter == 8 || levelInChapter == 13 || levelInChapter == 18 || levelInChapter == 23 || levelInChapter == 28 || levelInChapter == 33 || levelInChapter == 38)
        {
            levelInChapter = 3;
        }
        else if (levelInChapter == 9 || levelInChapter == 14 || levelInChapter == 19 || levelInChapter == 24 || levelInChapter == 29 || levelInChapter == 34 || levelInChapter == 39)
        {
            levelInChapter = 4;

        }
        else if (levelInChapter == 10 || levelInChapter == 15 || levelInChapter == 20 || levelInChapter == 25 || levelInChapter == 30 || levelInChapter == 35 || levelInChapter == 40)
        {
            levelInChapter = 5;

        }
        // Only 1 to 3 stars send an event; a count of 0 sends nothing.
        if (StarCount == 3)
        {
            UnityHelper.Unity_EventStatistics("“第" + ChapterSelect + "章第" + levelInChapter + "关”" + "3星过关");
        }
        else if (StarCount == 2)
        {
            UnityHelper.Unity_EventStatistics("“第" + ChapterSelect + "章第" + levelInChapter + "关”" + "2星过关");
        }
        else if (StarCount == 1)
        {
            UnityHelper.Unity_EventStatistics("“第" + ChapterSelect + "章第" + levelInChapter + "关”" + "1星过关");
        }
    }
    #endregion
}
