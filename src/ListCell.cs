/*
 * A single cell of the character list. Setting CellIndex loads the price from AppConfig and shows
 * it. SetUnlock swaps the price for the character's head sprite and localized name, and
 * UpdateCheckPoint shows the selected marker only when the given index matches this cell. Awake
 * caches the Button so callers can hook its clicks through CellButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListCell : MonoBehaviour {
	
	public Text textName;

	[SerializeField]
	private GameObject m_CheckPointGO;				// 提示小人已经被选中的图标
	[SerializeField]
	private GameObject m_PriceIconGO;				// 价格的图标(小金币)
	[SerializeField]
	private Text m_Price;							// 价格

	[SerializeField]
	private Image m_CharactorHead;					// 小人的头像

	private int m_cellIndex;
	private bool m_Unlocked;
	private int m_CharacterPrice;						// 需要的金币数
	private Button m_Button;

	public Button CellButton {
		get {
			return m_Button;
		}
	}

	public bool Unlocked {
		get {
			return m_Unlocked;
		}
	}

	public int Price {
		get {
			return m_CharacterPrice;
		}
	}

	public int CellIndex {
		set {
			m_cellIndex = value;
			// The price and its text are refreshed together, so the index must be set before Price
			// is read.
			m_CharacterPrice = AppConfig.CharactorPrice(m_cellIndex);
			m_Price.text = m_CharacterPrice.ToString();
		}
		get {
			return m_cellIndex;
		}
	}

	void Awake() {
		m_Button = gameObject.GetComponent<Button> ();
	}

	public void UpdateCheckPoint(int selectCellIndex) {
		if (m_cellIndex == selectCellIndex) {
			m_CheckPointGO.SetActive (true);
		} else {
			m_CheckPointGO.SetActive (false);
		}
	}

	// 解锁方法
	public void SetUnlock(Sprite sprite) {
		m_Price.gameObject.SetActive (false);
		m_PriceIconGO.SetActive (false);
		m_CharactorHead.sprite = sprite;
		textName.gameObject.SetActive(true);
		// The key is kCharactor followed by the index, for example kCharactor3 for cell 3.
		textName.text = Singleton<Localizatron>.Instance.Translate("kCharactor" + m_cellIndex);
		m_Unlocked = true;
	}

	public void StartFadeIn(float delyTime) {
		// Snaps the cell to invisible now; after delyTime, Invoke fades it in over 0.2 seconds.
		LandUtils.DidFadeIn (gameObject, 0, 0);
		Invoke ("DidFadeIn", delyTime);
	}

	void DidFadeIn() {
		LandUtils.DidFadeIn (gameObject, 1, 0.2f);
	}
}
