using UnityEngine;
using UnityEngine.UI;
using static MenuKit;

/// <summary>
/// MainMenu_0: the camera that moves between the menu's three spots, the UI camera and "Canvas"
/// holding the start panel, the managers, the role stage, the daily sign-in button and the
/// download-task offer.
/// </summary>
public static class MenuScene
{
	public static void Build()
	{
		Transform[] spots = new Transform[3];
		GameObject spotRoot = global::Build.Obj("CameraSpots");
		for (int i = 0; i < 3; i++)
		{
			spots[i] = global::Build.Obj("Spot" + i, spotRoot.transform, new Vector3(20 * i, 1, -10)).transform;
		}
		GameObject camera = global::Build.Obj("Main Camera", null, spots[0].position);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMove>().spots = spots;
		GameObject guiCamera = global::Build.Obj("GuiCamera");
		guiCamera.tag = "GuiCamera";
		Canvas canvas = global::Build.Ui("Canvas", null).AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = guiCamera.AddComponent<Camera>();

		UGUIManager ui = global::Build.Obj("UGUIManager").AddComponent<UGUIManager>();
		ui.mDialogsPrefabs = Dialogs.Prefabs();
		ui.mainCameraLayer = -1;
		global::Build.Obj("AudioManager").AddComponent<AudioManager>();
		MainMenuSFX sfx = global::Build.Obj("MainMenuSFX").AddComponent<MainMenuSFX>();
		sfx.clickSfx = global::Build.Clip("Click", 0.2f);
		sfx.errorSfx = global::Build.Clip("Error", 0.4f);
		MainTheme theme = global::Build.Obj("MainTheme").AddComponent<MainTheme>();
		theme.musicClips = new[] { global::Build.Clip("Theme1", 120), global::Build.Clip("Theme2", 120), global::Build.Clip("Theme3", 120) };
		theme.weight = new[] { 1, 1, 1 };
		global::Build.Obj("RolesManager").AddComponent<RolesManager>().target = global::Build.Obj("RoleStage");
		// A glow by the role stage; NewContentUnlockRotate turns it while its renderer is visible.
		GameObject shine = global::Build.Obj("UnlockShine", null, new Vector3(0, 2, 1));
		shine.AddComponent<MeshRenderer>();
		shine.AddComponent<NewContentUnlockRotate>();

		// The start panel is in the scene; the manager lists it as the open dialog, so opening
		// another panel closes it and going back opens it anew.
		GameObject start = ui.mDialogsPrefabs.Find(p => p.GetComponent<BaseDialog>().dialogType == UGUIManager.DialogType.StartPanel);
		GameObject panel = Object.Instantiate(start);
		panel.name = start.name;
		panel.transform.SetParent(canvas.transform, false);
		ui.mDialogsList.Add(panel);

		Image signIn = Img(canvas.transform, "SignIn");
		signIn.gameObject.AddComponent<SingleOpenDialog>().singleType = UGUIManager.DialogType.QiandaoPanel;
		RedPoint red = signIn.gameObject.AddComponent<RedPoint>();
		red.RedPointObject = Img(signIn.transform, "RedDot");
		Glyph(red.RedPointObject.transform, "Dot", "●", true);
		red.RedPointObject.gameObject.SetActive(false);
		Transform debug = Ui(signIn.transform, "Debug", false).transform;
		red.tip1 = Txt(debug, "Tip1");
		red.tip2 = Txt(debug, "Tip2");
		red.tip3 = Txt(debug, "Tip3");

		Transform ad = Ui(canvas.transform, "AdTask").transform;
		AdTaskPanel task = ad.gameObject.AddComponent<AdTaskPanel>();
		task.NoColor = global::Build.Material("NoColor");
		Button download = Btn(ad, "Download", task, "DownLoadApp");
		task.Button = download.gameObject;
		task.ButtonBack = download.GetComponent<Image>();
		task.ButtonText = Txt(download.transform, "Text");
		task.TestText = Txt(Ui(ad, "Debug", false).transform, "Test");
		task.tips = Glyph(ad, "Tips", "没有网络", false);
		Btn(ad, "Close", task, "CloseDialog");
	}
}
