/*
 * Handles a click on one of two buttons, told apart by the object name "SingleButton(OK)". With
 * SIM type "CT" it sets the revive mode to Single or All; otherwise it starts billing for an item
 * chosen by button and level number.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class SelfType : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData)
    {
        if (UnityHelper.Current_SIMCardType == "CT")
        {
            if (this.gameObject.name == "SingleButton(OK)")
            {
                RevivePanel._SingleAndAllType = RevivePanel.SingleAndAllType.Single;
            }
            else
            {
                RevivePanel._SingleAndAllType = RevivePanel.SingleAndAllType.All;
            }
        }
        else
        {
            // The scene name must have a numeric part after its first '_'; for example, "Level_12"
            // gives 12, which is over 10. Without one, indexing or int.Parse throws.
            string[] levelName = Application.loadedLevelName.Split('_');
            if (this.gameObject.name == "SingleButton(OK)")
            {
                if (int.Parse(levelName[1]) > 10)
                {
                    UnityHelper.Unity_Billing("com.alvara.manuganu2.item3");
                }
                else
                {
                    UnityHelper.Unity_Billing("com.alvara.manuganu2.item8");
                }
            }
            else
            {
                if (int.Parse(levelName[1]) > 10)
                {
                    UnityHelper.Unity_Billing("com.alvara.manuganu2.item4");
                }
                else
                {
                    UnityHelper.Unity_Billing("com.alvara.manuganu2.item6");
                }
            }
        }
    }
}
