/*
 * A chapter button in the chapter list. Awake finds its title and state texts under fixed child
 * paths and fills them from type, which must be 1 to 4 for any text to appear. Clicking opens that
 * chapter's gate group through ScrollGate, records the chapter in two statics and hides the list
 * that holds the button.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParagraphicItem : MonoBehaviour {

    public int type;
    public Text title;
    public Text stateText;
    void Awake()
    {
        title = transform.FindChild("Title").GetComponent<Text>();
        stateText = transform.FindChild("StateBg/StateText").GetComponent<Text>();

		Initialize();
    }

    void Initialize()
    {
        switch (type)
        {
            case 1:
                title.text = "山谷";
                stateText.text = "跳跃、连跳、停止";
                break;
            case 2:
                title.text = "悬崖";
                stateText.text = "飞行";
                break;
            case 3:
                title.text = "丛林";
                stateText.text = "滑行";
                break;
            case 4:
                title.text = "火山";
                stateText.text = "翻滚";
                break;
            default:
                break;
        }
    }

    public void ClickSelf()
    {
        ScrollGate.instance.OpenGateGroup(type, 0, true);
        ScrollGate.scrollIndex = type;
        GameManager.paragraphicType = type;
        
        transform.parent.gameObject.SetActive(false);
    }
}
