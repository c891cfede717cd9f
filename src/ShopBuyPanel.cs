using UnityEngine;

/// <summary>
/// The shop's buy dialog (UIShop.AddBlueCoin, UIShopMove.ClickButton): it bills the product whose id
/// they leave in PlayerPrefs "buyItemID".
/// </summary>
public class ShopBuyPanel : BaseDialog {

	public void Buy(){
		UnityHelper.Unity_Billing(PlayerPrefs.GetString("buyItemID"));
	}

	public void CloseSelf(){
		// Lets the shop's AddCoin open the dialog again.
		UIShop.isShowAddCoin = false;
		DestoryObj();
	}
}
