/*
 * Writes the ad-free purchase state into this object's GUIText at start; the other handlers
 * replace the text with billing status messages.
 */
using UnityEngine;

public class DebugText : MonoBehaviour
{

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
        if (CheckPurchase())
            guiText.text = "Unlocked AdFreeMode";
        else guiText.text = "Ad is Active";
    }

    bool CheckPurchase()
    {
		return GetSaveData.adFreeModeUnlocked;
    }


    void BillingSupportedEvent()
    {
        guiText.text = "Billing Supported";
    }
    
    void BillingNotSupportedEvent(string error)
    {
        guiText.text = "Billing Not Supported";
    }

    void QueryInventoryFailedEvent(string error)
    {
        // Only this handler shows the error string it receives.
        guiText.text = "Querry Error : " + error;
    }

    void PurchaseFailedEvent(string error)
    {
        guiText.text = "Purchase Failed";
    }


}
