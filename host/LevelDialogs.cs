/*
 * Builds the three dialog prefabs a level opens and appends them to the shared list that Dialogs
 * fills after the menu's. Each panel starts from Dialog<T>, which makes a prefab root holding a
 * RectTransform and the dialog script stamped with its DialogType. The builder then adds child UI
 * through Build and stores each child in a field of that script, since those fields are the
 * script's only link to its parts. Objects that appear only in some states are switched off with
 * Hidden. Clicks are bound by method name through Engine.Wire, so each string must match a method
 * on its target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.UGUIScripts.InGameScript;
using B = Build;
using Type = UGUIManager.DialogType;

/// <summary>
/// The dialog prefabs a level opens: GamePanel (the play overlay with the pause button, the lives and
/// the level's targets), EndPanel (pause menu, or result screen once the finish is reached) and
/// RevivePanel (the offer when no life is left). Buttons are wired to their scripts as in the scene.
/// </summary>
public static class LevelDialogs
{
	/// <summary>
	/// Appends in the order GamePanel, EndPanel, RevivePanel after whatever the list already holds,
	/// and nothing here checks for a DialogType that is already present.
	/// </summary>
	public static void Build(List<GameObject> prefabs)
	{
		prefabs.Add(GamePanel());
		prefabs.Add(EndPanel());
		prefabs.Add(RevivePanel());
	}

	/// <summary>
	/// Only dialogType is set here, and it is the value the dialog is looked up by; every other
	/// field is left for the caller to fill.
	/// </summary>
	static T Dialog<T>(string name, Type type) where T : BaseDialog
	{
		GameObject root = Engine.CreatePrefab(name);
		root.AddComponent<RectTransform>();
		T dialog = root.AddComponent<T>();
		dialog.dialogType = type;
		return dialog;
	}

	/// <summary>
	/// Returns the same object, so a child can be deactivated inside the expression that stores it.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject GamePanel()
	{
		GamePanel panel = Dialog<GamePanel>("GamePanel", Type.GamePanel);
		Transform t = panel.transform;
		InGameButtonClicks clicks = panel.gameObject.AddComponent<InGameButtonClicks>();
		clicks._buttonClick = B.Clip("ButtonClick");

		GameObject coins = B.Ui("CoinTotal", t);
		coins.AddComponent<CanvasGroup>();
		TimeAndCoin targets = coins.AddComponent<TimeAndCoin>();
		targets.timeText = B.Text(coins.transform, "TargetTime");
		targets.blueCoinText = B.Text(coins.transform, "TargetBlueCoin");
		targets.redCoinText = B.Text(coins.transform, "TargetRedCoin");
		panel.coinTotal = coins.transform;

		// The pause button is wired twice: first to the click sound on InGameButtonClicks, then to
		// PauseGame on the panel.
		Button pause = B.Button(t, "PauseButton", clicks, "PlayButtonSfx");
		Engine.Wire(pause, panel, "PauseGame");
		panel.pauseButton = pause.transform;
		panel.darkPauseButton = Hidden(B.Image(t, "DarkPauseButton").gameObject).transform;

		Button relife = B.Button(t, "ReLifeButton");
		Engine.Wire(relife, relife.gameObject.AddComponent<ReLifeButton>(), "GetLife");
		Image lives = B.Image(t, "LifeBar");
		LifeCountBar bar = lives.gameObject.AddComponent<LifeCountBar>();
		// Five slots, named Life1 to Life5 from i + 1, each an Image with its own placeholder
		// sprite.
		bar.imageLife = new Image[5];
		for (int i = 0; i < bar.imageLife.Length; i++)
		{
			bar.imageLife[i] = B.Image(lives.transform, "Life" + (i + 1));
		}
		bar.spriteLife = B.Sprite("Life");
		bar.spriteLifeUsed = B.Sprite("LifeUsed");
		// The re-life button comes first and the life bar second.
		panel.button = new[] { relife.transform, lives.transform };
		panel.upPos = B.Ui("UpPos", t).transform;
		panel.downPos = B.Ui("DownPos", t).transform;
		panel.numText = B.Text(t, "CountDown");
		Hidden(panel.numText.gameObject);
		return panel.gameObject;
	}

	static GameObject EndPanel()
	{
		EndPanel panel = Dialog<EndPanel>("EndPanel", Type.EndPanel);
		Transform t = panel.transform;
		panel.sfx = B.Clip("Star");
		panel._buttonClick = B.Clip("ButtonClick");
		panel.audioScore = B.Clip("Score", 0.05f);
		panel.animPos = B.Curve();
		panel.animBack = B.Curve();

		Transform bg = B.Ui("MainBackground", t).transform;
		panel.mainBackground = bg;
		panel.stars = new Transform[3];
		panel.starsLight = new Transform[3];
		// Star1 to Star3 and their lights all start hidden, at matching indices in stars and
		// starsLight.
		for (int i = 0; i < 3; i++)
		{
			panel.stars[i] = Hidden(B.Text(bg, "Star" + (i + 1), "★").gameObject).transform;
			panel.starsLight[i] = Hidden(B.Image(bg, "StarLight" + (i + 1)).gameObject).transform;
		}
		panel.threeStars = Hidden(B.Text(bg, "ThreeStars", "★★★").gameObject).transform;
		panel._objective_1_Root = B.Ui("Objective_Time", bg);
		panel._objective_2_Root = B.Ui("Objective_BlueStones", bg);
		panel._objective_3_Root = B.Ui("Objective_Medallions", bg);
		GameObject coins = Hidden(B.Ui("BlueCoinTotal", bg));
		coins.AddComponent<CanvasGroup>();
		panel.blueCoinFatherObj = coins;
		panel.currentCoinNum = B.Text(coins.transform, "CurrentCoinNum");
		panel.doubleImage = B.Image(coins.transform, "Double");
		panel.smallLevelFalText = B.Text(bg, "SmallLevelFailText");
		Hidden(panel.smallLevelFalText.gameObject);

		// 0-1 in both modes, 2 (resume) in the pause menu only, 3 in the result only, 4 stays hidden.
		string[] buttons = { "RestartButton", "MainMenuButton", "ContinueButton", "NextLevelButton", "NextLevelGreyButton" };
		// methods pairs with buttons by index. childTrans is sized from buttons, so methods must
		// be at least as long, or methods[i] throws. Both next-level buttons call LoadNextLevel.
		string[] methods = { "RestartGame", "LoadMainMenu", "ClickBackwords", "LoadNextLevel", "LoadNextLevel" };
		panel.childTrans = new Transform[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			panel.childTrans[i] = Hidden(B.Button(t, buttons[i], panel, methods[i]).gameObject).transform;
		}
		// Six empty UI markers, named TargetPos0 to TargetPos5.
		panel.targetPos = new Transform[6];
		for (int i = 0; i < panel.targetPos.Length; i++)
		{
			panel.targetPos[i] = B.Ui("TargetPos" + i, t).transform;
		}

		// The key group and the LevelFailure lock group both start hidden, each with its own Key
		// image and sound.
		GameObject key = Hidden(B.Ui("KeyTotal", t));
		KeyOn keyOn = key.AddComponent<KeyOn>();
		keyOn.keyOn = B.Image(key.transform, "Key").transform;
		keyOn.keyLight = B.Image(key.transform, "KeyLight").transform;
		keyOn.keyText = B.Text(key.transform, "KeyText");
		Hidden(keyOn.keyText.gameObject);
		keyOn.winFX = B.Clip("Win");
		panel.keyTotal = key.transform;
		GameObject locked = Hidden(B.Ui("LevelFailure", t));
		KeyLocked keyLocked = locked.AddComponent<KeyLocked>();
		keyLocked.keyOn = B.Image(locked.transform, "Key").transform;
		keyLocked.keyText = Hidden(B.Text(locked.transform, "KeyLockedText", "星星数量不足").gameObject).transform;
		keyLocked.failFX = B.Clip("Fail");
		panel.levelFailure = locked.transform;

		// Only the gift panel is hidden; its button stays active under it and calls
		// AllLevelGiftBag.
		panel.giftPanel = Hidden(B.Ui("GiftPanel", t));
		B.Button(panel.giftPanel.transform, "GiftButton", panel, "AllLevelGiftBag");
		return panel.gameObject;
	}

	static GameObject RevivePanel()
	{
		RevivePanel panel = Dialog<RevivePanel>("RevivePanel", Type.RevivePanel);
		Transform t = panel.transform;
		// A single ReLifeButton on the root serves VideoButton (GetLife) and CloseButton (Close).
		// The two OK buttons carry SelfType but get no click wiring here.
		ReLifeButton relife = panel.gameObject.AddComponent<ReLifeButton>();
		B.Button(t, "SingleButton(OK)").gameObject.AddComponent<SelfType>();
		B.Button(t, "AllButton(OK)").gameObject.AddComponent<SelfType>();
		B.Button(t, "VideoButton", relife, "GetLife");
		B.Button(t, "CloseButton", relife, "Close");
		return panel.gameObject;
	}
}
