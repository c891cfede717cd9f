using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Sets one corner sprite on every child, based on the saved unlock index.
/// </summary>
public class UIGateCornerChange : MonoBehaviour {

    public Sprite[] corners;    //顺序LT,RT,LB,RB
    public static bool isUnlocked;
    void Start()
    {
        int cornerIndex = ScrollGate.scrollIndex;
        int indexLock = PlayerPrefs.GetInt("Show_Unlock_Index", 0);
        // Overwrites the scroll index; integer division means indexes 4 to 8 give 1, e.g. 9 gives
        // 2.
        cornerIndex = (indexLock + 1) / 5;

        // While the gate is locked, sprite 0 is used whatever the index.
        if(!isUnlocked)
        {
            CornerChange(0);
            return;
        }

        // Only results 1, 3, 5 and 7 change the sprites; corners needs five entries for case 7.
        switch (cornerIndex)
        {
            case 1:
                CornerChange(1);
                break;
            case 3:
                CornerChange(2);
                break;
            case 5:
                CornerChange(3);
                break;
			case 7:
                CornerChange(4);
                break;
            default:
                break;
        }


    }

    void CornerChange(int indexChange)
    {
        foreach (Transform item in transform)
        {
            item.GetComponent<Image>().sprite = corners[indexChange];
        }
    }

    /// <summary>
    /// Reset on disable so the unlocked look applies only while this object stays active.
    /// </summary>
    void OnDisable()
    {
        isUnlocked = false;
    }
}
