/*
 * Fills a caller-supplied list with the main menu's dialog prefabs, built in code with MenuKit
 * helpers. For each one, Dialog<T> makes a root holding the dialog script and its type. Named
 * child images, texts and buttons are then created and stored in that script's fields, and the
 * buttons are wired to script methods by name. Build has to set the shared noColor material before
 * the builders run, because Card (reached from Shop and Offer) and Qiandao copy it into their
 * scripts. Prefabs are appended in call order, so the list order follows Build.
 */
using System.Collections.Generic;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using static MenuKit;
using Type = UGUIManager.DialogType;

/// <summary>
/// The dialog prefabs of the main menu, and the offers and panels the scripts open from the menu and
/// from a level (the random gift bag, the family gift bag, the all-levels offer, stamina, mask).
/// </summary>
public static class MenuDialogs
{
	/// <summary>
	/// Shared by every product card and the sign-in panel; it holds whatever Build last loaded, so
	/// the builders that read it must run after Build assigns it.
	/// </summary>
	static Material noColor;

	public static void Build(List<GameObject> prefabs)
	{
		// Assigned first because Shop, both Offer prefabs and Qiandao copy this material as they
		// are built a few lines below.
		noColor = global::Build.Material("NoColor");
		// The start panel is the one prefab here whose layout comes from MenuRoles instead of a
		// builder in this class.
		prefabs.Add(MenuRoles.StartPanel().gameObject);
		prefabs.Add(GatePanel());
		prefabs.Add(SelectGatePanel());
		prefabs.Add(Settings());
		prefabs.Add(Reset());
		prefabs.Add(Exit());
		prefabs.Add(Shop());
		// Both offers share one layout, and the flag adds just the stars text: WelmeRiaPanel gets
		// it and ChangYouPanel does not.
		prefabs.Add(Offer(Type.ChangYouPanel, false));
		prefabs.Add(Offer(Type.WelmeRiaPanel, true));
		prefabs.Add(Closable(Type.VitGuidePanel));
		prefabs.Add(Closable(Type.VitBuyPanel));
		prefabs.Add(Mask());
		prefabs.Add(Qiandao());
		prefabs.Add(RandomPackage());
		// These three dialogs differ in script type and in the method names their Buy and Close
		// buttons call. RoleSkinDialog closes through DestoryObj, and the other two close through
		// CloseSelf.
		prefabs.Add(Purchase<FamilyGiftBagDialog>(Type.FamilyGiftBagDialog, "BuyGiftBag", "CloseSelf"));
		prefabs.Add(Purchase<ShopBuyPanel>(Type.ShopBuyPanel, "Buy", "CloseSelf"));
		prefabs.Add(Purchase<RoleSkinDialog>(Type.RoleSkinDialog, "Buy", "DestoryObj"));
		prefabs.Add(Phone());
	}

	/// <summary>The worlds: one opens for every ten unlocked levels.</summary>
	static GameObject GatePanel()
	{
		GatePanel gate = Dialog<GatePanel>(Type.GatePanel);
		// Dialog has already set dialogType to GatePanel; this is the script's separate type
		// field, which is given SelectGatePanel.
		gate.type = Type.SelectGatePanel;
		// The arrays and the loop share the count four. Index i holds world i+1's transform and
		// lock, and the same i goes to SelectGate and is cast to UIBigGateStarNum.World. For the
		// third world, i is 2 in every one of these places.
		gate.maskImage = new GameObject[4];
		gate.childTrans = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			Button world = Btn(gate.transform, "World" + (i + 1), gate, "SelectGate", i);
			gate.childTrans[i] = world.transform;
			Txt(world.transform, "Stars").gameObject.AddComponent<UIBigGateStarNum>().world = (UIBigGateStarNum.World)i;
			// The lock is a text placeholder created active, so every world starts with its lock
			// shown.
			gate.maskImage[i] = Glyph(world.transform, "Lock", "锁", true);
		}
		// MenuKit.Back adds an Image(Back) control whose UIClick targets StartPanel.
		Back(gate.transform);
		return gate.gameObject;
	}

	/// <summary>The chapters, each opening a group of ten level tiles, with the stamina line.</summary>
	static GameObject SelectGatePanel()
	{
		SelectGatePanel select = Dialog<SelectGatePanel>(Type.SelectGatePanel);
		Transform t = select.transform;
		// An empty array rather than null, so a loop over it runs zero times.
		select.gateClick = new UIGateImageChange[0];
		select.VitValue = Txt(t, "Vit");
		select.VitFrame = Img(t, "VitFrame");
		select.curLevel = Txt(t, "CurLevel");
		Transform s = Ui(t, "Scroll").transform;
		ScrollGate scroll = s.gameObject.AddComponent<ScrollGate>();
		scroll.titleText = Txt(s, "Title", "章节选择");
		Image stars = Img(s, "Image(AllStars)");
		scroll.currentStars = Txt(stars.transform, "Have");
		scroll.totalStars = Txt(stars.transform, "Total");
		// This is the same scroll setup as Shop: a curve, left and right anchors 1500 units off
		// each side, and corner masks at (-600,300) and (600,-300).
		scroll.anim = global::Build.Curve();
		scroll.movePos = Sides(s);
		scroll.leftUpRectMask = global::Build.Obj("MaskLT", s, new Vector3(-600, 300, 0)).transform;
		scroll.RightDownRectMask = global::Build.Obj("MaskRB", s, new Vector3(600, -300, 0)).transform;
		// One GateGroup prefab of ten tiles is stored, and groupList starts empty.
		scroll.gateGroupObj = GateGroup();
		scroll.groupList = new List<GameObject>();
		scroll.allParagraphic = Ui(s, "Chapters");
		// Chapters count from 1: Chapter1 gets item.type 1. ClickSelf is wired with no argument,
		// so the chapter number is carried in item.type.
		for (int i = 1; i <= 4; i++)
		{
			Button chapter = Btn(scroll.allParagraphic.transform, "Chapter" + i);
			ParagraphicItem item = chapter.gameObject.AddComponent<ParagraphicItem>();
			item.type = i;
			Engine.Wire(chapter, item, "ClickSelf");
			Txt(chapter.transform, "Title");
			Txt(Ui(chapter.transform, "StateBg").transform, "StateText");
		}
		// The shop's Pages object carries this same tag.
		Ui(s, "Groups").tag = "SelectGate";
		// The dots pass 1 to 4 to PointSelcetGate, matching the chapter numbers. The shop's dots
		// pass 0 to 2.
		for (int i = 1; i <= 4; i++)
		{
			UIGateSelectPoint point = Btn(s, "Dot" + i, scroll, "PointSelcetGate", i).gameObject.AddComponent<UIGateSelectPoint>();
			point.pointNum = i;
			point.changeImage = global::Build.Sprites("GateDot", 2);
		}
		Back(t);
		return select.gameObject;
	}

	static Transform[] Sides(Transform parent)
	{
		// Returns [left, right] at x = -1500 and x = 1500 under parent. Both movePos fields depend
		// on index 0 being left.
		return new[] { global::Build.Obj("Left", parent, new Vector3(-1500, 0, 0)).transform, global::Build.Obj("Right", parent, new Vector3(1500, 0, 0)).transform };
	}

	/// <summary>Ten level tiles of one chapter; the tenth is the boss level.</summary>
	static GameObject GateGroup()
	{
		// This is a plain prefab, not made through Dialog, so its root has no BaseDialog, only a
		// RectTransform and a CanvasGroup.
		GameObject group = Engine.CreatePrefab("GateGroup");
		group.AddComponent<RectTransform>();
		group.AddComponent<CanvasGroup>();
		// Both materials are loaded once and shared by all ten tiles.
		Material gray = global::Build.Material("GrayMask");
		Material light = global::Build.Material("LightLogo");
		// Tiles are numbered 1 to 10 and currentGateNum keeps that number. Only the tile with i ==
		// 10 receives a boss head and corner.
		for (int i = 1; i <= 10; i++)
		{
			Image tile = Img(group.transform, "Gate" + i);
			UIGateMove gate = tile.gameObject.AddComponent<UIGateMove>();
			gate.currentGateNum = i;
			gate.lightLogoMat = light;
			gate.grayMask = gray;
			gate.sceneImaege = Img(tile.transform, "Scene");
			gate.levelNum = Txt(tile.transform, "Level");
			gate.grayImage = new[] { Img(tile.transform, "LevelBottom"), Img(tile.transform, "Picture") };
			// A chained assignment: the tile and both grayImage entries (LevelBottom and Picture)
			// all start with the gray material.
			tile.material = gate.grayImage[0].material = gate.grayImage[1].material = gray;
			gate.bottomOutlineImage = global::Build.Sprites("GateOutline", 4);
			gate.levelTextBottom = global::Build.Sprites("GateLevelBottom", 4);
			gate.HeadfuHuo = Img(tile.transform, "Revive");
			gate.fuHuoImage = global::Build.Sprite("Revive");
			Transform star = Ui(tile.transform, "Star").transform;
			gate.starImage = new GameObject[3];
			for (int k = 0; k < 3; k++)
			{
				gate.starImage[k] = Glyph(star, "Star" + (k + 1), "★", false);
			}
			// StarsNeed and its None child start inactive. Have, Slash and Need are its children,
			// so they appear only while StarsNeed is active.
			gate.starsGroup = Ui(tile.transform, "StarsNeed", false);
			gate.currentTotalStars = Txt(gate.starsGroup.transform, "Have");
			gate.totalStarsSlash = Img(gate.starsGroup.transform, "Slash");
			gate.targetTotalStars = Txt(gate.starsGroup.transform, "Need");
			gate.totalStarsNone = Ui(gate.starsGroup.transform, "None", false);
			gate.changWanStars = Txt(tile.transform, "ChangWan");
			if (i == 10)
			{
				gate.bossHead = Img(tile.transform, "Boss");
				// Img creates the boss head active, so it is hidden here. Corner, by contrast, is
				// created inactive by Ui.
				gate.bossHead.gameObject.SetActive(false);
				gate.corner = Ui(tile.transform, "Corner", false);
				// Five corner sprites go to UIGateCornerChange, and the four corner images below
				// sit under the still-inactive corner.
				gate.corner.AddComponent<UIGateCornerChange>().corners = global::Build.Sprites("Corner", 5);
				foreach (string corner in new[] { "LT", "RT", "LB", "RB" })
				{
					Img(gate.corner.transform, corner);
				}
			}
		}
		return group;
	}

	static GameObject Settings()
	{
		MusicPanel music = Dialog<MusicPanel>(Type.SettingPanel);
		Transform t = music.transform;
		// Both toggles go through Toggle<T>, which makes the button's own Image the picture to
		// swap.
		Toggle<UIMusicOnOffControl>(t, "Music");
		Toggle<UISfxOnOffControl>(t, "Sfx");
		Button language = Btn(t, "Language");
		ChangeImage image = language.gameObject.AddComponent<ChangeImage>();
		// Index 0 is the English sprite and index 1 the Chinese one; ChangeImage receives them in
		// this order.
		image.tex = new[] { global::Build.Sprite("English"), global::Build.Sprite("China") };
		Engine.Wire(language, image, "ChangeLanguage");
		// The AboutMe and AboutGame buttons get no wiring here. They are handed to LanguagBImage
		// and GameButton as GameObjects instead.
		language.gameObject.AddComponent<LanguagBImage>().aboutBtn = Btn(t, "AboutMe").gameObject;
		music.gameObject.AddComponent<GameButton>().AboutGameButton = Btn(t, "AboutGame").gameObject;

		Image code = Img(t, "GiftCode");
		UIExchange exchange = code.gameObject.AddComponent<UIExchange>();
		exchange.whiteOutLineObj = Outline(code.transform);
		// The exchange window starts inactive. Its input, tips, buttons and spinner are all
		// children of it.
		exchange.exchangeWindow = Ui(t, "ExchangeWindow", false);
		exchange.exchangeWindow.AddComponent<CanvasGroup>();
		Transform window = exchange.exchangeWindow.transform;
		exchange.inputText = Ui(window, "CodeInput").AddComponent<InputField>();
		exchange.tipsLable = Txt(window, "Tips", "请在上方白框中输入兑换码\n然后点击领取按钮取回");
		exchange.tipsLable.gameObject.AddComponent<ChangeFontSize>();
		// Claim calls CloseExchangeWindow, and the window's Close calls ButtonClose.
		Btn(window, "Claim", exchange, "CloseExchangeWindow");
		Btn(window, "Close", exchange, "ButtonClose");
		exchange.Z_CircleBackground = Spinner(window);

		// UIRenew hides its panel as it starts; the settings' Restore button shows it again.
		GameObject restore = Ui(t, "RestorePanel");
		UIRenew renew = restore.AddComponent<UIRenew>();
		// The target is the panel's GameObject itself, so the button calls SetActive(true)
		// directly, with no script in between. The Close button below does the same with false.
		Btn(t, "Restore", restore, "SetActive", true);
		renew.whiteOutLineObj = Outline(restore.transform);
		Btn(restore.transform, "RestoreButton", renew, "ClickButton");
		Btn(restore.transform, "Close", restore, "SetActive", false);
		renew._GameObjectMash = Spinner(restore.transform);
		// The result box starts inactive under the restore panel; UIRenew receives its transform
		// and message text.
		GameObject result = Ui(restore.transform, "Result", false);
		result.AddComponent<CanvasGroup>();
		renew.dialog = result.transform;
		renew.Centext = Txt(result.transform, "Message");
		Btn(result.transform, "OK", renew, "ClickOK");

		Image more = Img(t, "MoreGame");
		more.gameObject.AddComponent<UIMoreGame>().whiteOutLineObj = Outline(more.transform);
		Image notice = Img(t, "Notice");
		notice.gameObject.AddComponent<UINotice>().whiteOutLineObj = Outline(notice.transform);
		// Reset opens ResetPanel through a UIClick, the same route the start panel's buttons take.
		Open(t, "Reset", Type.ResetPanel);
		Back(t);
		return music.gameObject;
	}

	/// <summary>
	/// The constraint lets imageChange and whiteOutLineObj be set on any toggle script type. The
	/// Image read from the button becomes the swapped picture.
	/// </summary>
	static void Toggle<T>(Transform parent, string name) where T : UIMusicFXLanguageControl
	{
		Button button = Btn(parent, name);
		T toggle = button.gameObject.AddComponent<T>();
		toggle.imageChange = button.GetComponent<Image>();
		toggle.whiteOutLineObj = Outline(button.transform);
		Engine.Wire(button, toggle, "Click");
	}

	static GameObject Spinner(Transform parent)
	{
		// The spinner is created hidden and its GameObject is returned for the caller to store.
		// The exchange window and the restore panel each get one.
		Image spinner = Img(parent, "Loading");
		spinner.gameObject.AddComponent<UIRotate>();
		spinner.gameObject.SetActive(false);
		return spinner.gameObject;
	}

	static GameObject Reset()
	{
		BaseDialog reset = Dialog<BaseDialog>(Type.ResetPanel);
		// ResetOK gets UIResetGameButton and no button wiring.
		Img(reset.transform, "ResetOK").gameObject.AddComponent<UIResetGameButton>();
		Back(reset.transform);
		return reset.gameObject;
	}

	static GameObject Exit()
	{
		ExitPanel exit = Dialog<ExitPanel>(Type.ExitPanel);
		// Yes carries both the OnClickY wiring and a UIQuitGameButton. No carries OnClickX and a
		// UIClick with isEscape set. This panel gets no Back control.
		Btn(exit.transform, "Yes", exit, "OnClickY").gameObject.AddComponent<UIQuitGameButton>();
		Btn(exit.transform, "No", exit, "OnClickX").gameObject.AddComponent<UIClick>().isEscape = true;
		return exit.gameObject;
	}

	/// <summary>The shop: pages of product cards, the coin total and a random gift pack.</summary>
	static GameObject Shop()
	{
		BaseDialog shop = Dialog<BaseDialog>(Type.ShopPanel);
		Transform t = shop.transform;
		// UIShop sits on the plain BaseDialog root, next to it rather than replacing it.
		UIShop ui = shop.gameObject.AddComponent<UIShop>();
		ui.totalStars = Txt(t, "Coins");
		ui.anim = global::Build.Curve();
		ui.movePos = Sides(t);
		ui.leftUpRectMask = global::Build.Obj("MaskLT", t, new Vector3(-600, 300, 0)).transform;
		ui.RightDownRectMask = global::Build.Obj("MaskRB", t, new Vector3(600, -300, 0)).transform;
		ui.groupList = new List<GameObject>();
		// There are three pages, holding three, three and then two cards. Each card is named after
		// its ShopType through Card.
		ui.gateGroup_0 = Page("ShopPage0", UIShopMove.ShopType.BeiBeiBiDai, UIShopMove.ShopType.BeiBeiBiDui, UIShopMove.ShopType.BeiBeiBiShan);
		ui.gateGroup_1 = Page("ShopPage1", UIShopMove.ShopType.AllRevivePoint, UIShopMove.ShopType.ChangWan, UIShopMove.ShopType.Family);
		ui.gateGroup_New = Page("ShopPageNew", UIShopMove.ShopType.NewPalyer, UIShopMove.ShopType.DoubleBeiBeiBi);
		Ui(t, "Pages").tag = "SelectGate";
		Btn(t, "AddCoin", ui, "AddBlueCoin");
		// Indices 0 to 2 serve as both the PointSelcetGate argument and pointNum, one dot per
		// page.
		for (int i = 0; i < 3; i++)
		{
			UIShopSelectPoint point = Btn(t, "Dot" + i, ui, "PointSelcetGate", i).gameObject.AddComponent<UIShopSelectPoint>();
			point.pointNum = i;
			point.changeImage = global::Build.Sprites("ShopDot", 2);
		}
		GameObject gift = Ui(t, "GiftPack");
		gift.AddComponent<UIGiftBagImage>();
		// Six gift sprites for the random pick. Close calls CloseSelf on the config script.
		UIConfigGiftRandom config = gift.AddComponent<UIConfigGiftRandom>();
		config.leftImage = Img(gift.transform, "Picture");
		config.contentText = Txt(gift.transform, "Content");
		config.randomImage = global::Build.Sprites("GiftPack", 6);
		Btn(gift.transform, "Close", config, "CloseSelf");
		// Receive has no wiring; ReciveButtonPlatform is attached to its Text child.
		Txt(Btn(gift.transform, "Receive").transform, "Text").gameObject.AddComponent<ReciveButtonPlatform>();
		Back(t);
		return shop.gameObject;
	}

	/// <summary>
	/// The types in params order become the page's cards, so a call with no types gives an empty
	/// page.
	/// </summary>
	static GameObject Page(string name, params UIShopMove.ShopType[] types)
	{
		GameObject page = Engine.CreatePrefab(name);
		page.AddComponent<RectTransform>();
		page.AddComponent<CanvasGroup>();
		foreach (UIShopMove.ShopType type in types)
		{
			Card(page.transform, type);
		}
		return page;
	}

	/// <summary>A product card; UIShopMove fills it in by its type and greys it when owned.</summary>
	static void Card(Transform parent, UIShopMove.ShopType type)
	{
		// The enum name becomes the object name, so ChangWan gives an Image named "ChangWan". Two
		// cards of one type under the same parent would share a name.
		Image card = Img(parent, type.ToString());
		UIShopMove move = card.gameObject.AddComponent<UIShopMove>();
		move.type = type;
		move._MyImage = card;
		move._MyTitle = Img(card.transform, "Image(Title)");
		Txt(move._MyTitle.transform, "Price");
		move.titleText = Txt(card.transform, "Title");
		move.contentText = Txt(card.transform, "Content");
		move.centerImage = Img(card.transform, "Center");
		move.AllImage = global::Build.Sprites("ShopItem", 8);
		move._MyConter = Img(card.transform, "ContentBack");
		move._MyLogo = Img(card.transform, "Logo");
		move.NoColor = noColor;
		// Buy is wired to ClickButton. Its Text child starts with a fixed label and is stored as
		// _MyText.
		move._MyText = Txt(Btn(card.transform, "Buy", move, "ClickButton").transform, "Text", "购买");
	}

	/// <summary>The no-star-limit offer: ChangYouPanel on a tile short of stars, WelmeRiaPanel when the
	/// next level is locked (with the stars line).</summary>
	static GameObject Offer(Type type, bool stars)
	{
		BaseDialog offer = Dialog<BaseDialog>(type);
		if (stars)
		{
			Txt(offer.transform, "Stars").gameObject.AddComponent<StarsNum>();
		}
		// Both offers reuse the shop's ChangWan card, noColor material included.
		Card(offer.transform, UIShopMove.ShopType.ChangWan);
		Btn(offer.transform, "Close", offer, "DestoryObj");
		return offer.gameObject;
	}

	static GameObject Closable(Type type)
	{
		// Used for the two stamina panels: a bare BaseDialog whose Close button calls DestoryObj.
		BaseDialog dialog = Dialog<BaseDialog>(type);
		Btn(dialog.transform, "Close", dialog, "DestoryObj");
		return dialog.gameObject;
	}

	/// <summary>The scene-change mask: a canvas of its own above everything, not under "Canvas".</summary>
	static GameObject Mask()
	{
		MaskCanvas mask = Dialog<MaskCanvas>(Type.MaskCanvas);
		// The root gets its own Canvas, and UIDepth is given order 100.
		mask.gameObject.AddComponent<Canvas>();
		mask.gameObject.AddComponent<UIDepth>().order = 100;
		mask.curve = global::Build.Curve();
		mask.maskObj = Img(mask.transform, "Mask").gameObject;
		return mask.gameObject;
	}

	/// <summary>Seven day slots named "0".."6" (ClickToCheck reads the name), each with its gift,
	/// reward icon and count, and a check mark shown once signed.</summary>
	static GameObject Qiandao()
	{
		QiandaoPanel panel = Dialog<QiandaoPanel>(Type.QiandaoPanel);
		Transform t = panel.transform;
		panel.NoColor = noColor;
		panel.Icon_Check = new Image[7];
		panel.Icon_Gift = new Image[7];
		panel.Rewards_ICO_Old = new Image[7];
		panel.Rewards_Count = new Text[7];
		Transform days = Ui(t, "Days").transform;
		// Slot i's gift, reward, count and check sit at index i of the four arrays, and
		// ClickToCheck receives the slot's GameObject. The check mark glyph stays active, but its
		// parent check image is hidden, so the mark shows only once the check is shown.
		for (int i = 0; i < 7; i++)
		{
			Button slot = Btn(days, i.ToString());
			Engine.Wire(slot, panel, "ClickToCheck", slot.gameObject);
			panel.Icon_Gift[i] = Img(slot.transform, "Gift");
			panel.Rewards_ICO_Old[i] = Img(slot.transform, "Reward");
			panel.Rewards_Count[i] = Txt(slot.transform, "Count");
			panel.Icon_Check[i] = Img(slot.transform, "Check");
			Glyph(panel.Icon_Check[i].transform, "Mark", "✓", true);
			panel.Icon_Check[i].gameObject.SetActive(false);
		}
		Transform icons = Ui(t, "Icons", false).transform;
		// Ten icons, Type1 to Type10 at indices 0 to 9, under an inactive Icons object. They are
		// separate from the seven per-slot Reward images.
		panel.Rewards_ICO_New = new Image[10];
		for (int i = 0; i < 10; i++)
		{
			panel.Rewards_ICO_New[i] = Img(icons, "Type" + (i + 1));
		}
		panel.Light = Img(t, "Light").gameObject;
		panel.NetTitle = Ui(t, "NetTitle", false);
		panel.NetTitleText = Txt(panel.NetTitle.transform, "Text", "签到失败，请稍候重试");
		Btn(panel.NetTitle.transform, "OK", panel, "CloseNetTitle");
		panel.QiandaoChenggong = Ui(t, "Success", false);
		panel.QiandaoChenggongTip = Txt(panel.QiandaoChenggong.transform, "Tip");
		// Success's OK hides the Success object itself through SetActive(false), while NetTitle's
		// OK calls CloseNetTitle on the panel.
		Btn(panel.QiandaoChenggong.transform, "OK", panel.QiandaoChenggong, "SetActive", false);
		Btn(t, "Close", panel, "CloseSelf");
		return panel.gameObject;
	}

	static GameObject RandomPackage()
	{
		RandomPackageDialog bag = Dialog<RandomPackageDialog>(Type.RandomPackageDialog);
		Transform t = bag.transform;
		bag._Title_Content = Txt(t, "Title");
		bag._middle_Content = Txt(t, "Content");
		bag._Angle_Text1 = Txt(t, "Price");
		bag._Angle_Text2 = Txt(t, "OldPrice");
		// The logos are stored as GameObjects, not Images, and all of them start active.
		bag.chang_middle_Logo2 = Img(t, "ChangWanLogo").gameObject;
		bag.quan_middle_Logo1 = Img(t, "FamilyLogo1").gameObject;
		bag.quan_middle_Logo2 = Img(t, "FamilyLogo2").gameObject;
		bag.quan_middle_Logo3 = Img(t, "FamilyLogo3").gameObject;
		bag.tan_middle_Logo2 = Img(t, "AltarLogo").gameObject;
		bag.Adm_middle_Logo2 = Img(t, "DimeLogo").gameObject;
		Btn(t, "Buy", bag, "Buylogic");
		Btn(t, "Close", bag, "CloseDialog");
		return bag.gameObject;
	}

	/// <summary>A purchase dialog: Buy bills its product, Close closes it.</summary>
	static GameObject Purchase<T>(Type type, string buy, string close) where T : BaseDialog
	{
		// Adds just the root and two buttons, named Buy and Close whatever methods they call.
		T dialog = Dialog<T>(type);
		Btn(dialog.transform, "Buy", dialog, buy);
		Btn(dialog.transform, "Close", dialog, close);
		return dialog.gameObject;
	}

	static GameObject Phone()
	{
		MobilePhoneFunctionPanel phone = Dialog<MobilePhoneFunctionPanel>(Type.MobilePhoneFunctionPanel);
		Transform t = phone.transform;
		phone.ContextLable = Txt(t, "Context");
		phone.inputText = Ui(t, "PhoneInput").AddComponent<InputField>();
		phone.tipsLable = Txt(t, "Tips", "提交手机号码抽奖，即有机会领取高端手机、高额话费。");
		// Submit calls a method named CloseExchangeWindow, the same name the settings' Claim
		// button calls on UIExchange.
		Btn(t, "Submit", phone, "CloseExchangeWindow");
		Btn(t, "Close", phone, "CloseSelf");
		return phone.gameObject;
	}
}
