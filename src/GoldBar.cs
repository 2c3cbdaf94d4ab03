/*
 * Gold counter button: a click opens the gold store, and Update redraws the label only when saved
 * gold differs from the cached value, which starts at -1 so the first frame always draws it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldBar : MonoBehaviour {
	public Text textGold;

	Button m_Button;
	float m_curGold = -1;

	// Use this for initialization
	void Start () {
		m_Button = GetComponent<Button> ();
		m_Button.onClick.AddListener (() => {
			Singleton<UISound>.Instance.PlayButtonClick();
			Singleton<UIManager>.Instance.GotoUI(EUI.GOLD_STORE_UI);
		});
	}
	
	// Update is called once per frame
	void Update () {
		if(m_curGold != LocalDataManager.Instance.CurGold)
		{
			m_curGold = LocalDataManager.Instance.CurGold;
			textGold.text = m_curGold.ToString();
		}

	}
}
