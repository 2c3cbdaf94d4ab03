/*
 * Switches the game's screens. GameController hands over the scene's screens in Init; GotoUI hides
 * the current screen and shows the asked one, remembering the one before for GetPrevUI and
 * ReturnPrevUI. The revive screen is shown by Player itself over the in-game screen, so it never
 * becomes the current one. Showing the main screen sends the game home.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager
{
	private MainUI m_MainUI;
	private InGameUI m_InGameUI;
	private PauseGameUI m_PauseGameUI;
	private GameOverUI m_GameOverUI;
	private GoldStoreUI m_GoldStoreUI;
	private CharactorUI m_CharactorUI;
	private FreeGiftUI m_FreeGiftUI;
	private ReviveUI m_ReviveUI;
	private LayerPhoto m_LayerPhoto;
	private GameObject m_DieTip;
	private GameObject[] m_OlderScreens;

	/// <summary>
	/// Init sets both fields back to UNKNOWN_UI, so the first GotoUI after it hides no screen of
	/// its own, only the die tip.
	/// </summary>
	private EUI m_CurrentUI = EUI.UNKNOWN_UI;
	private EUI m_PrevUI = EUI.UNKNOWN_UI;

	public void Init(MainUI mainUI, InGameUI inGameUI, PauseGameUI pauseGameUI, GameOverUI gameOverUI, GoldStoreUI goldStoreUI,
		CharactorUI charactorUI, FreeGiftUI freeGiftUI, ReviveUI reviveUI, LayerPhoto layerPhoto, GameObject dieTip,
		GameObject[] olderScreens)
	{
		m_MainUI = mainUI;
		m_InGameUI = inGameUI;
		m_PauseGameUI = pauseGameUI;
		m_GameOverUI = gameOverUI;
		m_GoldStoreUI = goldStoreUI;
		m_CharactorUI = charactorUI;
		m_FreeGiftUI = freeGiftUI;
		m_ReviveUI = reviveUI;
		m_LayerPhoto = layerPhoto;
		m_DieTip = dieTip;
		m_OlderScreens = olderScreens;
		m_CurrentUI = EUI.UNKNOWN_UI;
		m_PrevUI = EUI.UNKNOWN_UI;
	}

	public ReviveUI reviveUI {
		get { return m_ReviveUI; }
	}

	/// <summary>
	/// The current screen is hidden before it is recorded as the previous one, and the new one is
	/// shown last. Example: going from the main screen to the gold store makes prev MAIN_UI;
	/// ReturnPrevUI then goes back to MAIN_UI and makes prev GOLD_STORE_UI, so repeated
	/// ReturnPrevUI calls move back and forth between two screens.
	/// </summary>
	public void GotoUI(EUI ui)
	{
		HideUI(m_CurrentUI);
		m_PrevUI = m_CurrentUI;
		m_CurrentUI = ui;
		ShowUI(ui);
	}

	/// <summary>
	/// The current screen becomes UNKNOWN_UI, but the closed one is kept as previous, so
	/// ReturnPrevUI brings it back.
	/// </summary>
	public void CloseCurrentUI()
	{
		HideUI(m_CurrentUI);
		m_PrevUI = m_CurrentUI;
		m_CurrentUI = EUI.UNKNOWN_UI;
	}

	public EUI GetPrevUI()
	{
		return m_PrevUI;
	}

	public void ReturnPrevUI()
	{
		GotoUI(m_PrevUI);
	}

	/// <summary>
	/// The type's number picks both the stored die type and the text key: type 2 gives "kDieTip2".
	/// Localizatron returns the key itself when it has no such key. GetComponentInChildren with
	/// true also finds the Text while the tip is still inactive.
	/// </summary>
	public void ShowDieTip(DieType type, Vector3 position)
	{
		LocalDataManager.Instance.SetDieType((int)type);
		m_DieTip.transform.position = position;
		m_DieTip.GetComponentInChildren<Text>(true).text = Singleton<Localizatron>.Instance.Translate("kDieTip" + (int)type);
		m_DieTip.SetActive(true);
	}

	public void ShowGuideTips()
	{
		m_InGameUI.ShowGuideTips();
	}

	public void HideGuideTips()
	{
		m_InGameUI.HideGuideTips();
	}

	// The older screens, indexed by EUI, show and hide with the screen of the same kind.
	private GameObject OlderScreen(EUI ui)
	{
		// An EUI whose number is at or past the array's length has no older screen.
		return (int)ui < m_OlderScreens.Length ? m_OlderScreens[(int)ui] : null;
	}

	private void ShowUI(EUI ui)
	{
		GameObject older = OlderScreen(ui);
		if (older) {
			older.SetActive(true);
		}
		switch (ui) {
		case EUI.MAIN_UI:
			// GameHome is called before the main screen itself is shown.
			UnitySingleton<GameController>.Instance.GameHome();
			m_MainUI.ShowUI();
			break;
		case EUI.IN_GAME_UI:
			m_InGameUI.ShowUI();
			break;
		case EUI.PAUSE_GAME_UI:
			m_PauseGameUI.ShowUI();
			break;
		case EUI.GAME_OVER_UI:
			m_GameOverUI.ShowUI();
			if (older) {
				// The older game-over screen is filled with fresh values each time it is shown.
				older.GetComponent<GameOverUIController>().InitValues();
			}
			break;
		case EUI.GOLD_STORE_UI:
			m_GoldStoreUI.ShowUI();
			break;
		case EUI.CHARACTER_LIST_UI:
			// The character list is switched by activating its object, not through a ShowUI call.
			m_CharactorUI.gameObject.SetActive(true);
			break;
		case EUI.FREE_GIFT_UI:
			m_FreeGiftUI.ShowUI();
			break;
		case EUI.REVIVE_UI:
			m_ReviveUI.ShowUI();
			break;
		case EUI.CAPTURE_UI:
			m_LayerPhoto.Show();
			break;
		}
	}

	private void HideUI(EUI ui)
	{
		// Runs on every hide, even of UNKNOWN_UI, so any screen switch removes the die tip.
		m_DieTip.SetActive(false);
		GameObject older = OlderScreen(ui);
		if (older) {
			older.SetActive(false);
		}
		switch (ui) {
		case EUI.MAIN_UI:
			m_MainUI.HideUI();
			break;
		case EUI.IN_GAME_UI:
			m_InGameUI.HideUI();
			break;
		case EUI.PAUSE_GAME_UI:
			m_PauseGameUI.HideUI();
			break;
		case EUI.GAME_OVER_UI:
			m_GameOverUI.HideUI();
			break;
		case EUI.GOLD_STORE_UI:
			m_GoldStoreUI.HideUI();
			// Leaving the gold store shows the boat and player again.
			UnitySingleton<GameController>.Instance.ShowBoatAndPlayer();
			break;
		case EUI.CHARACTER_LIST_UI:
			m_CharactorUI.gameObject.SetActive(false);
			break;
		case EUI.FREE_GIFT_UI:
			m_FreeGiftUI.HideUI();
			break;
		case EUI.REVIVE_UI:
			m_ReviveUI.HideUI();
			break;
		case EUI.CAPTURE_UI:
			m_LayerPhoto.Hide();
			break;
		}
	}
}
