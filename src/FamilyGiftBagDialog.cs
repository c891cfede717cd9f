using UnityEngine;
using DG.Tweening;

/// <summary>
/// Family gift bag dialog.失败界面进入游戏内部界面点击“礼包”按钮后的弹出界面（部分流程同选关界面类似）
/// </summary>
public class FamilyGiftBagDialog : BaseDialog {
	//只能有一个实例！
	public static FamilyGiftBagDialog  instances;

	void Start(){
		// The static reference is overwritten by whichever dialog starts last.
		instances = this;
		PlayerPrefs.SetString("DialogType","FamilyGiftBagDialog");
	}

	public void CloseSelf(){
        #region 事件统计-"点击全家福大礼包物取消购买的次数"
        UnityHelper.Unity_EventStatistics("点击全家福大礼包物取消购买的次数");
        #endregion
		// Destroys only after the 0.5 s fade ends, so the dialog stays in place during the fade.
		group.DOFade(0,0.5f).OnComplete(()=>
		{
			Destroy(gameObject);
		});
	}
	

	public void BuyGiftBag(){
		// Billing is skipped when the stored purchase flag is "true", so a bought pack is not
		// charged again.
		if(PlayerPrefs.GetString( "com.alvara.manuganu2.item8" )!="true"){
            UnityHelper.Unity_Billing("com.alvara.manuganu2.item8");
		}
	}
}
