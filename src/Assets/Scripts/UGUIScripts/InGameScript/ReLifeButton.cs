/*
 * Button handlers: GetLife passes a fixed identifier to UnityHelper.Unity_Billing, and Close calls
 * UGUIManager.OpenDialog for the gate panel with false.
 */
using UnityEngine;

namespace Assets.Scripts.UGUIScripts.InGameScript
{
    public class ReLifeButton : MonoBehaviour
    {

        public void GetLife()
        {
            UnityHelper.Unity_Billing("com.alvara.manuganu2.VideoAdvertising");
        }
        public void Close()
        {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, false);
        }
    }
}
