// The UI canvas of the scene "Main": each screen with the buttons and texts that its script finds by
// name or holds in fields, and the older screens that UIDirector's scripts use.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MainUIScene
{
	public static void Build(GameController controller)
	{
		Transform canvas = MakeUI("Canvas", null).transform;
		GameObject main = MakeUI("MainUI", canvas);
		GameObject buttons = MakeUI("Btns", main.transform);
		Btn(buttons.transform, "BtnStartGame");
		Btn(buttons.transform, "BtnCharacterBuy");
		Btn(buttons.transform, "BtnShowApp");
		Btn(buttons.transform, "BtnRate");
		Tgl(buttons.transform, "ToggleSound").gameObject.AddComponent<PointerClickTrigger>().onPointerClick = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
		Button weibo = Btn(buttons.transform, "BtnWeibo");
		Button facebook = Btn(buttons.transform, "BtnFacebook");
		GameObject startTips = MakeUI("StartTips", main.transform);
		Picture(startTips);
		GameObject logo = MakeUI("Logo", main.transform);
		Picture(logo);
		GoldBar(main.transform);
		MainUI mainUI = Add<MainUI>(main, "btnsGO", buttons, "startTipsGO", startTips, "logoGO", logo, "btnWeibo", weibo.gameObject, "btnFacebook", facebook.gameObject);

		GameObject inGame = MakeUI("InGameUI", canvas, false);
		Text score = Label(inGame.transform, "TextScore", "0");
		GameObject guideTips = MakeUI("GuideTips", inGame.transform, false);
		Label(guideTips.transform, "Text", "Tap when the arrow points to the next floater");
		Text good = Label(inGame.transform, "GoodTip", "Good!", false);
		Text perfect = Label(inGame.transform, "PerfectTip", "Perfect!", false);
		Btn(inGame.transform, "BtnPuase");
		InGameUI inGameUI = Add<InGameUI>(inGame, "textScore", score, "textGuildTipsGO", guideTips, "scoreGoodTip", good.gameObject, "scorePerfectTip", perfect.gameObject);

		GameObject pause = MakeUI("PauseGameUI", canvas, false);
		Picture(pause);
		GameObject outer = MakeUI("BtnOuter", pause.transform);
		GameObject inner = MakeUI("BtnInner", outer.transform);
		Btn(inner.transform, "BtnResume");
		PauseGameUI pauseUI = Add<PauseGameUI>(pause, "btnOuter", outer, "btnInner", inner);

		GameOverUI gameOverUI;
		Button screenshot;
		BuildGameOver(canvas, out gameOverUI, out screenshot);
		GoldStoreUI store = BuildStore(canvas);
		CharactorUI characters = BuildCharacters(canvas);

		GameObject gift = MakeUI("FreeGiftUI", canvas, false);
		Text addGold = Label(gift.transform, "TextAddGold", "", false);
		GameObject content = MakeUI("GiftContent", gift.transform, false);
		GameObject box = MakeUI("GiftBox", content.transform);
		Picture(box);
		Animated(box, "closed", new State("closed", 1f) { loop = true },
			new State("appear", 2f) { events = { Ev(0.5f, "DoAnimationEvent", "OpenBoxComplete"), Ev(0.95f, "DoAnimationEvent", "AllComplete") } });
		Add<GiftBox>(box);
		FreeGiftContentUI giftContent = Add<FreeGiftContentUI>(content, "giftBoxGO", box);
		FreeGiftUI giftUI = Add<FreeGiftUI>(gift, "textAddGold", addGold, "freeGiftContentUI", giftContent);

		GameObject revive = MakeUI("ReviveUI", canvas, false);
		Animated(revive, "ReviveUI_start", new State("ReviveUI_start", 0.5f) { events = { Ev(1f, "UIShowComplete") } });
		ReviveUI reviveUI = Add<ReviveUI>(revive, "m_BtnCancel", Btn(revive.transform, "BtnCancel"), "m_BtnPlay", Btn(revive.transform, "BtnPlay"),
			"m_TextCountdown", Label(revive.transform, "TextCountdown", "5"));

		GameObject photo = MakeUI("LayerPhoto", canvas, false);
		Picture(photo);
		GameObject container = MakeUI("Container", photo.transform);
		Image shot = Picture(MakeUI("ImgShot", container.transform));
		GameObject blink = MakeUI("ImgBlink", photo.transform, false);
		Picture(blink);
		LayerPhoto layerPhoto = Add<LayerPhoto>(photo, "Container", container, "ImgShot", shot, "ImgBlink", blink,
			"Btns", new[] { Btn(photo.transform, "BtnClose").gameObject, Btn(photo.transform, "BtnCommonShare").gameObject });

		GameObject dieTip = MakeUI("DieTip", canvas, false);
		Label(dieTip.transform, "Text", "");

		GameObject debug = MakeUI("DebugUI", canvas);
		Btn(debug.transform, "BtnResetGuide");
		Add<DebugUI>(debug);

		GameObject[] older = new GameObject[(int)EUI.UNKNOWN_UI];
		older[(int)EUI.IN_GAME_UI] = BuildOlderInGame(canvas);
		older[(int)EUI.GAME_OVER_UI] = BuildOlderGameOver(canvas);
		older[(int)EUI.GOLD_STORE_UI] = BuildOlderShop(canvas);

		Set(controller, "m_MainUI", mainUI);
		Set(controller, "m_InGameUI", inGameUI);
		Set(controller, "m_PauseGameUI", pauseUI);
		Set(controller, "m_GameOverUI", gameOverUI);
		Set(controller, "m_GoldStoreUI", store);
		Set(controller, "m_CharactorUI", characters);
		Set(controller, "m_FreeGiftUI", giftUI);
		Set(controller, "m_ReviveUI", reviveUI);
		Set(controller, "m_LayerPhoto", layerPhoto);
		Set(controller, "m_DieTip", dieTip);
		Set(controller, "m_BtnScreenshot", screenshot);
		Set(controller, "m_OlderScreens", older);
	}

	private static GameObject GoldBar(Transform parent)
	{
		Button bar = Btn(parent, "GoldBar");
		Add<GoldBar>(bar.gameObject, "textGold", Label(bar.transform, "TextGold", "0"));
		return bar.gameObject;
	}

	private static void BuildGameOver(Transform canvas, out GameOverUI gameOverUI, out Button screenshot)
	{
		GameObject over = MakeUI("GameOverUI", canvas, false);
		Animated(over, "gameover_idle", new State("gameover_idle", 1f) { loop = true },
			new State("gameover_chuxian", 1f) { events = { Ev(0.9f, "ShowUIAnimationComplete"), Ev(1f, "ScreenshotAnimation") } },
			new State("gameover_screenshot", 0.5f));
		screenshot = Btn(over.transform, "Screenshot");
		Text score = Label(over.transform, "TextScore", "0");
		Text best = Label(over.transform, "TextBestScore", "0");
		Text newTitle = Label(over.transform, "NewTitle", "New record!");
		Button character = Btn(over.transform, "b_character");
		Animated(character.gameObject, "gameover_new_charactor", new State("gameover_new_charactor", 1f));
		GameObject shareButtons = MakeUI("ShareBtns", over.transform);
		Animated(shareButtons, "gameover_share", new State("gameover_share", 0.5f));
		Button share = Btn(shareButtons.transform, "b_share");
		Button wechat = Btn(shareButtons.transform, "wechat");
		Button normalShare = Btn(shareButtons.transform, "share_p");
		Button gift = Btn(over.transform, "gift");
		Label(gift.transform, "h", "");
		Animated(gift.gameObject, "gameover_gift", new State("gameover_gift", 1f));
		GoldBar(over.transform);
		gameOverUI = Add<GameOverUI>(over, "m_Screenshot", screenshot.gameObject, "m_TextScore", score, "m_TextBestScore", best,
			"m_TextNewTitle", newTitle.gameObject, "m_BtnRestart", Btn(over.transform, "restart"), "m_BtnHome", Btn(over.transform, "b_home"),
			"m_BtnCharacterBuy", character, "m_BtnShare", share, "m_BtnWechatShare", wechat, "m_BtnNormalShare", normalShare,
			"m_BtnRank", Btn(over.transform, "b_ranking list"), "m_BtnFreeGift", gift, "m_BtnVideo", Btn(over.transform, "video"));
	}

	private static GoldStoreUI BuildStore(Transform canvas)
	{
		GameObject store = MakeUI("GoldStoreUI", canvas, false);
		GameObject list = MakeUI("ItemList", store.transform);
		GameObject mask = MakeUI("TouchMask", store.transform, false);
		return Add<GoldStoreUI>(store,
			"m_BtnBuyGoldGO1", Btn(list.transform, "BtnBuyGold1").gameObject, "m_BtnBuyGoldGO2", Btn(list.transform, "BtnBuyGold2").gameObject,
			"m_BtnBuyGoldGO3", Btn(list.transform, "BtnBuyGold3").gameObject, "m_BtnBuyGoldGO4", Btn(list.transform, "BtnBuyGold4").gameObject,
			"btnGoBack", Btn(store.transform, "BtnGoBack").gameObject, "btnGoldBar", GoldBar(store.transform), "touchMask", mask,
			"itemListContainer", list, "title", Label(store.transform, "Title", "Gold store"), "removeADsTip", Label(store.transform, "RemoveADsTip", "Any purchase removes ads"));
	}

	private static CharactorUI BuildCharacters(Transform canvas)
	{
		GameObject characters = MakeUI("CharactorUI", canvas, false);
		GameObject content = MakeUI("Content", characters.transform);
		((RectTransform)MakeUI("Left", content.transform).transform).anchoredPosition = new Vector2(-100, 0);
		((RectTransform)MakeUI("Right", content.transform).transform).anchoredPosition = new Vector2(100, 0);
		GameObject item = MakeUI("CharacterItem", characters.transform, false);
		((RectTransform)item.transform).sizeDelta = new Vector2(180, 100);
		Picture(item);
		item.AddComponent<Button>();
		Add<CharactorListItem>(item, "m_Check", Tgl(item.transform, "Check"), "m_Charactor", Picture(MakeUI("Head", item.transform)), "m_Price", Label(item.transform, "Price", ""));
		Btn(characters.transform, "backBtn");
		return Add<CharactorUI>(characters, "m_CharactorListContent", content, "m_CharactorListItem", item);
	}

	private static GameObject BuildOlderInGame(Transform canvas)
	{
		GameObject screen = MakeUI("MainlUI", canvas, false);
		screen.AddComponent<AudioSource>();
		Btn(screen.transform, "pauseBtn");
		GameObject goldPanel = MakeUI("GoldPanel", screen.transform);
		Btn(goldPanel.transform, "addGoldBtn");
		Add<GoldPanel>(goldPanel, "m_GoldText", Label(goldPanel.transform, "GoldText", "0"));
		GameObject pausePanel = MakeUI("PausePanel", screen.transform, false);
		Picture(pausePanel);
		MakeUI("Bg", pausePanel.transform);
		Label(pausePanel.transform, "Title", "Paused");
		Btn(pausePanel.transform, "startBtn");
		Add<PausePanel>(pausePanel);
		Add<MainlUIController>(screen, "m_PausePanel", pausePanel);
		return screen;
	}

	private static GameObject BuildOlderGameOver(Transform canvas)
	{
		GameObject screen = MakeUI("GameOverUIController", canvas, false);
		Animated(screen, "idle", new State("idle", 1f) { loop = true },
			new State("leave", 0.3f) { next = "idle", trigger = "Leave", behaviours = { new GameOverUILeave() } });
		foreach (string name in new[] { "restartBtn", "topBtn", "homeBtn", "shareBtn", "charactorBtn", "giftBtn" }) {
			Btn(screen.transform, name);
		}
		GameObject panel = MakeUI("GiftPanel", screen.transform, false);
		GameObject box = MakeUI("GiftBox", panel.transform, false);
		Animated(box, "open", new State("open", 1f) { events = { Ev(0.5f, "OnAnimEvent", 1), Ev(1f, "OnAnimEvent", 2) } });
		GiftOpenHandler handler = Add<GiftOpenHandler>(box);
		Animated(panel, "appear", new State("appear", 0.3f) { next = "shown", behaviours = { new GiftPanelAppear() } }, new State("shown", 1f) { loop = true });
		GiftPanel giftPanel = Add<GiftPanel>(panel, "giftBox", box, "goldCount", Label(panel.transform, "GoldCount", "", false));
		GameOverUIController over = Add<GameOverUIController>(screen, "m_GiftPanel", giftPanel,
			"m_GiftTimeLeftLabel", Label(screen.transform, "GiftTimeLeft", ""), "m_Score", Label(screen.transform, "Score", ""),
			"m_HighestScore", Label(screen.transform, "HighestScore", ""), "m_NewScore", Label(screen.transform, "NewScore", "New!"));
		handler.onAnimEvent.AddListener(over.GiftAnimEvent);
		return screen;
	}

	private static GameObject BuildOlderShop(Transform canvas)
	{
		GameObject screen = MakeUI("ShopUI", canvas, false);
		Animated(screen, "idle", new State("idle", 1f) { loop = true },
			new State("leave", 0.3f) { next = "idle", trigger = "Leave", behaviours = { new ShopUILeave() } });
		foreach (string name in new[] { "buyGoldBtn1", "buyGoldBtn2", "buyGoldBtn3", "buyGoldBtn4", "backBtn" }) {
			Btn(screen.transform, name);
		}
		Add<ShopUI>(screen);
		return screen;
	}
}
