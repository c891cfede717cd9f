/*
 * Drives a paged shop screen. A horizontal mouse drag inside a masked rectangle swaps the current
 * page: it instantiates one of three page prefabs, slides it to the centre while fading it in, and
 * sends older pages off to one side before destroying them. It also shows the saved blue coin
 * total, refreshed on a UGUIManager event, and rebroadcasts bottom dot selections to listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIShop : MonoBehaviour {

    /// <summary>
    /// Current page: 0 and 1 pick gateGroup_0 and gateGroup_1, and 2 picks gateGroup_New. Start
    /// resets it to 2.
    /// </summary>
    public int scrollIndex = 2;
    public Text totalStars;
    public AnimationCurve anim;


    public Transform[] movePos;
    public GameObject gateGroup_0;
    public GameObject gateGroup_1;
    public GameObject gateGroup_New;

    public Transform leftUpRectMask;
    public Transform RightDownRectMask;
    /// <summary>
    /// Pages on screen; ClearGroup animates each one out and empties the list.
    /// </summary>
    [HideInInspector]
    public List<GameObject> groupList;

    public static UIShop instance;

    Vector2 startScreenPos;
    Vector2 endScreenPos;
    float mouseX;

    /// <summary>
    /// True after a leftward drag; tells ClearGroup which marker old pages leave toward.
    /// </summary>
    bool leftOrRight;

    /// <summary>
    /// Static switch other code can use to stop drag input; PCInput does nothing while it is false.
    /// </summary>
    public static bool isScrollPanel = true;
    bool isClickLevelTex;

    Vector3 leftUp;
    Vector3 rightDown;
    Camera uiCamera;

    GameObject gateObj;

    /// <summary>
    /// Guard so AddBlueCoin opens the purchase dialog only once; this class never clears it.
    /// </summary>
    public static bool isShowAddCoin;

    //关卡标识
    public static event Action<int> BottomPointSelect;

    void Awake()
    {
        instance = this;
    }

    void Start () {

        uiCamera = GameObject.FindWithTag("GuiCamera").GetComponent<Camera>();
        // Screen-space corners of the drag area, computed once here from the two mask markers
        // through the GUI camera.
        leftUp = uiCamera.WorldToScreenPoint(leftUpRectMask.transform.position);
        rightDown = uiCamera.WorldToScreenPoint(RightDownRectMask.transform.position);

        startScreenPos = new Vector2();
        endScreenPos = new Vector2();

        scrollIndex = 2;

        float defaultX = movePos[1].localPosition.x;

        OpenGateGroup(scrollIndex, defaultX, true);
        PlayerPrefs.GetInt("totalBlueCoins", 1000000);
        totalStars.text = PlayerPrefs.GetInt("totalBlueCoins").ToString();

    }
    // Update is called once per frame
    void Update () {
        PCInput();
    }


    /// <summary>
    /// A horizontal drag of at least 10 pixels moves one page. Indexes of 2 or more and -1 are pulled back
    /// without opening a page.
    /// </summary>
    void PCInput() {
        if (isScrollPanel) {
            if (Input.GetMouseButtonDown(0)) {
                startScreenPos = Input.mousePosition;
                float mouseDownX = startScreenPos.x;
                float mouseDownY = startScreenPos.y;
                // Screen y grows upward, so a press counts only if it lies right of leftUp, left
                // of rightDown, below leftUp and above rightDown.
                if (mouseDownX < rightDown.x && mouseDownY > rightDown.y && mouseDownX > leftUp.x && mouseDownY < leftUp.y) {
                    isClickLevelTex = true;
                }
            }
            if (Input.GetMouseButtonUp(0) && isClickLevelTex) {
                isClickLevelTex = false;
                endScreenPos = Input.mousePosition;
                float mouseOffset = Mathf.Abs(endScreenPos.x - startScreenPos.x);
                if (mouseOffset < 10f) {
                    return;
                }
                // Dragging left, for example from x 500 to 480 (20 px), adds one and brings the
                // page in from movePos[1]. Dragging right brings it in from movePos[0].
                if (startScreenPos.x > endScreenPos.x) {
                    scrollIndex += 1;
                    if (scrollIndex >= 2) {
                        scrollIndex -= 1;
                        return;
                    }
                    leftOrRight = true;
                    float defaultX =  movePos[1].localPosition.x;
                    OpenGateGroup(scrollIndex, defaultX, true);
                } else if (startScreenPos.x < endScreenPos.x) {
                    scrollIndex -= 1;
                    if (scrollIndex == -1) {
                        scrollIndex = 0;
                        return;
                    }
                    leftOrRight = false;

                    float defaultX = movePos[0].localPosition.x;
                    OpenGateGroup(scrollIndex, defaultX, true);
                }
            }
        }
    }

    public void ClickRefresh() {
        ClearGroup();
        float defaultX = movePos[1].localPosition.x;
        OpenGateGroup(scrollIndex, defaultX, true);
    }

    void OpenGateGroup(int index, float startPosition, bool isScroll) {
        if (index == 0) {
            gateObj = Instantiate(gateGroup_0) as GameObject;
        }
        if (index == 1) {
            gateObj = Instantiate(gateGroup_1) as GameObject;
        }
        if (index == 2) {
            gateObj = Instantiate(gateGroup_New) as GameObject;
        }
        RectTransform rt = gateObj.GetComponent<RectTransform>();

        GameObject selectGate = GameObject.FindWithTag("SelectGate");
        Transform parentPanel = selectGate != null ? selectGate.transform : null;
        // Without a SelectGate-tagged object, the buy dialog is opened and the page is left
        // unparented.
        if (parentPanel == null) {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.ShopBuyPanel, false);
        }
        rt.SetParent(parentPanel);
        rt.sizeDelta = new Vector2(0, 0);

        gateObj.transform.localPosition = new Vector3(startPosition, 0, 0);
        gateObj.transform.localScale = Vector3.one;

        if (isScroll) {
            // Old pages are cleared before the new one is added to groupList, so it is not swept
            // out with them.
            ClearGroup();

            gateObj.GetComponent<CanvasGroup>().alpha = 0.5f;

            // The page slides to world x 0 along the anim curve while its alpha goes from 0.5 to 1
            // over the same 0.7 s.
            gateObj.transform.DOMoveX(0, 0.7f).SetEase(anim);

            gateObj.GetComponent<CanvasGroup>().DOFade(1.0f, 0.7f).SetEase(Ease.Linear);
        }
        else {
            gateObj.transform.localScale = Vector3.one;
        }
        groupList.Add(gateObj);
    }
    
    void ClearGroup() {
        float defaultX = 0;
        if (leftOrRight) {
            defaultX = movePos[0].position.x;
        }
        else {
            defaultX = movePos[1].position.x;
        }

        foreach (GameObject childObj in groupList) {
            // Each page is destroyed only when its 0.5 s slide ends, while its fade to zero ends
            // sooner at 0.3 s. The list itself is cleared at once.
            childObj.transform.DOMoveX(defaultX, 0.5f).SetEase(Ease.OutCirc).OnComplete(() => {
                Destroy(childObj);
            });
            childObj.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetEase(Ease.OutCubic);
        }
        groupList.Clear();
    }

    //打开增加贝贝币
    public void AddBlueCoin()
    {
        if (isShowAddCoin == false)
        {
            isShowAddCoin = true;
            // The item id is saved under buyItemID before the dialog opens.
            PlayerPrefs.SetString("buyItemID", "com.alvara.manuganu2.item2");
            UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.ShopBuyPanel);
        }
    }

    /// <summary>
    /// 底部关卡标识
    /// </summary>
    public void PointSelcetGate(int num)
    {
        if (BottomPointSelect != null)
        {
            BottomPointSelect(num);
        }
    }
    void OnEnable()
    {
        UGUIManager.ShopBlueCoinChange += BlueCoinChange;
    }
    void OnDisable()
    {
        UGUIManager.ShopBlueCoinChange -= BlueCoinChange;
    }
    public void BlueCoinChange()
    {
        totalStars.text = PlayerPrefs.GetInt("totalBlueCoins").ToString();
    }
}
