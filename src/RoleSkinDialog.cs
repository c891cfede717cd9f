/// <summary>
/// The role-skin purchase dialog that RoleUIPanel opens for a locked gold skin: it bills the current
/// role's gold-skin pay point.
/// </summary>
public class RoleSkinDialog : BaseDialog {

	public void Buy(){
		UnityHelper.Unity_Billing(RolesManager._instance.GetSkinPayPoint(RolesManager.EnumRoleSkinType.GoldSkin));
	}
}
