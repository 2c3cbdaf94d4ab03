/*
 * Runs the free gift screen as a per-frame state machine. ShowUI halves the music volume and sets
 * a flag so the next Update opens the box. Update then polls freeGiftContentUI.boxStatus: it
 * awards random gold when the status reaches 1 and returns to the previous UI at 2. m_CurBoxStatus
 * remembers the last status acted on, so each of these steps runs once, and HideUI restores the
 * saved volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftUI : MonoBehaviour {
	public Text textAddGold;
	public FreeGiftContentUI freeGiftContentUI;

	int m_CurBoxStatus = 0;
	bool m_NeedOpenBox = false;
	float m_MusicVolume = 1.0f;

	public FreeGiftUI()
	{
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(m_NeedOpenBox)
		{
			m_NeedOpenBox = false;
			freeGiftContentUI.OpenGift();
		}

		if(freeGiftContentUI.boxStatus == 1 && m_CurBoxStatus != freeGiftContentUI.boxStatus)
		{
			m_CurBoxStatus = freeGiftContentUI.boxStatus;
			StartShowTipsAnimation();
		}else if(freeGiftContentUI.boxStatus == 2 && m_CurBoxStatus != freeGiftContentUI.boxStatus)
		{
			m_CurBoxStatus = freeGiftContentUI.boxStatus;
			Singleton<UIManager>.Instance.ReturnPrevUI();
		}

		// A tap while the box is still opening fast-forwards it and shows the gold tip at once; a
		// tap once the animation is all complete leaves the screen.
		if(Input.GetMouseButtonUp(0))
		{
			if(freeGiftContentUI.boxStatus == 0 && m_CurBoxStatus == 0)
			{
				freeGiftContentUI.FastForward();
				StartShowTipsAnimation();
			}else if(freeGiftContentUI.boxStatus == 2)
			{
				Singleton<UIManager>.Instance.ReturnPrevUI();
			}
		}
	}

	public void ShowUI()
	{
		gameObject.SetActive(true);
		freeGiftContentUI.gameObject.SetActive (true);
		textAddGold.gameObject.SetActive (false);

		m_CurBoxStatus = 0;
		m_NeedOpenBox = true;

		// HideUI restores the volume saved here, so each ShowUI needs a matching HideUI.
		m_MusicVolume = UnitySingleton<GameSound>.Instance.GetMusicVolume ();
		UnitySingleton<GameSound>.Instance.SetMusicVolume (m_MusicVolume * 0.5f);
	}

	public void HideUI()
	{
		gameObject.SetActive (false);
		freeGiftContentUI.gameObject.SetActive (false);

		UnitySingleton<GameSound>.Instance.SetMusicVolume (m_MusicVolume);
	}

	public void StartShowTipsAnimation()
	{
		// The random amount is added to saved gold first; the label then grows from zero scale and
		// fades in over 0.5 s.
		float goldCount = AppConfig.RandomGiftGold ();
		textAddGold.text = "+" + goldCount;
		LocalDataManager.Instance.AddGoldCount (goldCount);
		textAddGold.gameObject.SetActive (true);
		textAddGold.transform.localScale = Vector3.zero;
		iTween.ScaleTo(textAddGold.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeInOutExpo));
		textAddGold.CrossFadeAlpha (0, 0, true);
		textAddGold.CrossFadeAlpha (1, 0.5f, true);
	}
}
