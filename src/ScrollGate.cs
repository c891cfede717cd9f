/*
 * Drives the level-select screen. A chapter index picks the title and star texts, and a gate group
 * prefab is instantiated under the SelectGate-tagged object and slid in while earlier groups slide
 * out and are destroyed. ParagraphicItem, UIClick and Start reach OpenGateGroup, ClearGroup and
 * ShowAllParagraphic through the static instance, and scrollIndex carries the current chapter to
 * other components. PointSelcetGate forwards a number to any BottomPointSelect subscribers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class ScrollGate : MonoBehaviour {

	public static event Action<int> BottomPointSelect;

    public static int scrollIndex = 0;
	public Text titleText;
    public GameObject starsObj;
    public Text totalStars;
    public Text currentStars;
    public AnimationCurve anim;
    public Transform[] movePos;
    public GameObject gateGroupObj;

    public int currentLevelFirstNum;
    /// <summary>
    /// Groups currently on screen. ClearGroup animates and destroys every entry, then empties the
    /// list.
    /// </summary>
    [HideInInspector]
    public List<GameObject> groupList;

    public Transform leftUpRectMask;
    public Transform RightDownRectMask;

    Vector2 startScreenPos;
    Vector2 endScreenPos;
    float mouseX;
    bool leftOrRight;
    bool isClickLevelTex;       //检测是否点击关卡文字
    Vector3 leftUp;
    Vector3 rightDown;
    Camera uiCamera;
    public GameObject allParagraphic;

	#region Singleton
	public static ScrollGate instance;

	void Awake ()
    {
		instance = this;
        starsObj = transform.FindChild("Image(AllStars)").gameObject;

	}
	#endregion

    // Use this for initialization
    void Start () {
        uiCamera = GameObject.FindWithTag("GuiCamera").GetComponent<Camera>();
        leftUp = uiCamera.WorldToScreenPoint(leftUpRectMask.position);
        rightDown = uiCamera.WorldToScreenPoint(RightDownRectMask.position);

        startScreenPos = new Vector2();
        endScreenPos = new Vector2();

        float pos = movePos[1].localPosition.x;
        // isUnlockLevel is one-shot: it is cleared after the chapter stored in
        // GameManager.paragraphicType is reopened.
        if (GameManager.isUnlockLevel)      //解锁引导，自动显示
        {
            ShowAllParagraphic();
            GameManager.isUnlockLevel = false;
        }

        starsObj.SetActive(false);
	}

    // Update is called once per frame
    void Update () {
        
	}

    public void OpenGateGroup(int index, float startPosition, bool isScroll)
    {
        TextChange(index);

        GameObject temp = Instantiate(gateGroupObj) as GameObject;     
        RectTransform rect = temp.GetComponent<RectTransform>();
        GameObject selectGate = GameObject.FindWithTag("SelectGate");
        Transform parentTran = selectGate != null ? selectGate.transform : null;
        if( parentTran == null )
        {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel);
        }
        rect.SetParent(parentTran);
        rect.sizeDelta = new Vector2(0, 0);
        temp.transform.localPosition = new Vector3(startPosition, 0, 0);
        temp.transform.localScale = Vector3.one;

        // Only the scroll path clears earlier groups and fades the new group from 0.5 to 1 while
        // it moves to world x 0 over 0.7 s on the anim curve. Otherwise groups accumulate in
        // groupList.
        if(isScroll)
        {
            ClearGroup();
            temp.GetComponent<CanvasGroup>().alpha = 0.5f;

            temp.transform.DOMoveX(0, 0.7f).SetEase(anim);
            temp.GetComponent<CanvasGroup>().DOFade(1, 0.7f).SetEase(Ease.Linear);
        }
        else
        {
            temp.transform.localScale = Vector3.one;
        }
       
        // Added after ClearGroup, so the new group is the only entry left in the list.
        groupList.Add(temp);
    }

    /// <summary>
    /// Old groups leave towards movePos[0] when leftOrRight is true and towards movePos[1]
    /// otherwise.
    /// </summary>
    public void ClearGroup()
    {
        float pos = 0;

        //与点击位置有关
        if(leftOrRight)
        {
            pos = movePos[0].position.x;
        }
        else
        {
            pos = movePos[1].position.x;
        }
      

        foreach (GameObject item in groupList)
        {
            // Each completion callback destroys its own group after the 0.5 s move, while the fade
            // ends sooner, at 0.3 s.
            GameObject childObj = item;
            childObj.transform.DOMoveX(pos, 0.5f).SetEase(Ease.OutCirc).OnComplete(()=>{
                Destroy(childObj);
            });
            childObj.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetEase(Ease.OutCubic);

        }
        // Cleared at once, before the tweens finish, so the list no longer holds groups that are
        // still animating out.
        groupList.Clear();
    }

    public void ShowAllParagraphic()
    {
        instance.OpenGateGroup(GameManager.paragraphicType, 0, true);
		scrollIndex = GameManager.paragraphicType;
        allParagraphic.SetActive(false);
    }

	void TextChange(int num){
        starsObj.SetActive (true);
        
        currentStars.text = GetSaveData.totalStar.ToString();

        int unlockNum = 0;
        //计算 当前关卡数
        for (int i = 1; i < 41; i++)
        {
            unlockNum += (PlayerPrefs.GetInt("Level_" + i + "_Unlock", 0));
        }
        int currentLevel = unlockNum + 1;
        int totalNum = Mathf.Clamp(currentLevel * 3, 0, 120);

        totalStars.text = "120";

        // Chapters 1 to 4 map to currentLevelFirstNum 0 to 3. Any other number leaves the title
        // and that field unchanged.
        switch (num) {
		case 1:
            titleText.text = UILocalization.instance.Get("Message/CANYON");
            currentLevelFirstNum = 0;
            break;
		case 2:
            titleText.text = UILocalization.instance.Get("Message/CLIFF"); //"悬崖";
            currentLevelFirstNum = 1;
            break;
		case 3:
            titleText.text = UILocalization.instance.Get("Message/JUNGLE");  //"丛林";
            currentLevelFirstNum = 2;
            break;
		case 4:
            titleText.text = UILocalization.instance.Get("Message/VOLCANO"); //"火山";
            currentLevelFirstNum = 3;
            break;
		}
	}

	public void PointSelcetGate(int num)
	{
		if (BottomPointSelect != null)
		{
			BottomPointSelect(num);
		}
	}
}
