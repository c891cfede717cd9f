using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.UI;
using static MenuKit;

/// <summary>
/// The start panel of the main menu: the role and skin choice (RoleUIPanel) over the six menu role
/// models, and the buttons that lead to the other panels.
/// </summary>
static class MenuRoles
{
	// The role names the game's own texts give (none for Player6).
	static readonly string[] Names = { "马努加努", "马努卡", "马努祭师", "马努壮", "娜妮露", "Player6" };

	/// <summary>
	/// The models shown in the menu, "PlayerMainMenu1".."6": a PlayerModel with the skin materials
	/// "PlayerN_Free"/"PlayerN_Gold" (the level's role prefabs carry the same names) and an animated
	/// child that PlayerStartAnimation drives.
	/// </summary>
	static GameObject[] Models()
	{
		GameObject[] models = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			string role = "Player" + (i + 1);
			models[i] = Engine.CreatePrefab("PlayerMainMenu" + (i + 1));
			PlayerModel model = models[i].AddComponent<PlayerModel>();
			model.ModelName = role;
			model.Name = Names[i];
			model.LifeCount = 3;
			if (i == 1) model.money = "15000贝贝币"; // the coin price UIClick and RoleUIPanel charge
			model.freeSkin = global::Build.Material(role + "_Free");
			model.goldSkin = global::Build.Material(role + "_Gold");
			model.characterMesh = global::Build.Obj("Mesh", models[i].transform).AddComponent<SkinnedMeshRenderer>();
			GameObject animated = global::Build.Obj("Model", models[i].transform);
			animated.AddComponent<Animation>();
			animated.AddComponent<PlayerStartAnimation>();
		}
		return models;
	}

	public static BaseDialog StartPanel()
	{
		BaseDialog dialog = Dialog<BaseDialog>(UGUIManager.DialogType.StartPanel);
		Transform t = dialog.transform;
		Image logo = Img(t, "Logo");
		LogoChange logoChange = logo.gameObject.AddComponent<LogoChange>();
		logoChange.chineseLogo = global::Build.Sprite("LogoChina");
		logoChange.englishLogo = global::Build.Sprite("LogoEnglish");
		Img(logo.transform, "SunShine").gameObject.AddComponent<GuiSunShineRotate>();

		GameObject start = Open(t, "Start", UGUIManager.DialogType.GatePanel);
		start.AddComponent<UIScale>();
		start.AddComponent<OKButtonFX>();
		Open(t, "Shop", UGUIManager.DialogType.ShopPanel).AddComponent<UIScale>();
		Open(t, "Settings", UGUIManager.DialogType.SettingPanel).AddComponent<UIScale>();
		Open(t, "Exit", UGUIManager.DialogType.ExitPanel).AddComponent<UIScale>();
		Img(t, "Login").gameObject.AddComponent<Login360>();
		Img(t, "PhoneDraw").gameObject.AddComponent<SingleOpenDialog>().singleType = UGUIManager.DialogType.MobilePhoneFunctionPanel;

		Transform roles = Ui(t, "Roles").transform;
		RoleUIPanel panel = roles.gameObject.AddComponent<RoleUIPanel>();
		panel._modelList = Models();
		panel.startButtonOld = start;
		panel.startButtonBuy = Open(t, "StartBuy", UGUIManager.DialogType.GatePanel);
		panel._buttonList = new Button[6];
		for (int i = 0; i < 6; i++)
		{
			panel._buttonList[i] = Btn(roles, "Role" + (i + 1), panel, "SelectRole" + (i + 1));
		}
		Btn(roles, "Left", panel, "LeftScroll");
		Btn(roles, "Right", panel, "RightScroll");
		panel._scrollbar = Ui(roles, "Scrollbar").AddComponent<Scrollbar>();
		string[] info = { "Name", "Skill", "Lives", "Description", "Price" };
		panel._RoleParamtxt = new Text[info.Length];
		for (int i = 0; i < info.Length; i++)
		{
			panel._RoleParamtxt[i] = Txt(roles, info[i]);
		}
		Ui(panel._RoleParamtxt[2].transform, "Icons");
		panel.ShengMingImg = Img(roles, "LifeIcon");
		panel.btnBuy = Btn(roles, "Buy", panel, "BuyCurrentRoleClick");
		Txt(panel.btnBuy.transform, "Text");
		panel.btnBuy.gameObject.SetActive(false);
		panel.btnShapeshifting = Btn(roles, "Skin", panel, "SelectSkin");
		panel.btnShapeshifting.gameObject.SetActive(false);
		panel.signInButton = Btn(roles, "SignInRole", panel, "OpenOKPanel").gameObject;
		panel.signText = Txt(panel.signInButton.transform, "Text");
		panel.allSignInButton = Btn(roles, "AllSignIn", panel, "OpenOKPanel").gameObject;
		panel.surplusObj = Ui(roles, "Surplus", false);
		panel.shiwanSurplus = Txt(panel.surplusObj.transform, "TrialCount");
		return dialog;
	}
}
