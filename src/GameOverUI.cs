/*
 * Controls the game-over screen. ShowUI caches the animators on its first call, holds the share
 * panel on its first frame, fills in the scores, reports the score, may show an interstitial ad
 * and plays the entry animation. While m_InAnimation is set, clicks on any button are ignored.
 * Every button goes through OnClick, which switches on the clicked GameObject's name. Each frame
 * Update refreshes the free-gift button, showing either a countdown or the available state, and
 * pulses the character button when saved gold reaches the price of the cheapest new character.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour {
    private Animator m_Animator;
    /// <summary>
    /// True during the entry and hide animations; OnClick drops every click while it is set.
    /// </summary>
    private bool m_InAnimation;

    /// <summary>
    /// Null until the first ShowUI, which uses it as the sign to fetch the animators just once.
    /// </summary>
    private GameObject m_GameObject;

	//free gift
	float m_FreeGiftTime = 0.0f;
	Animator m_GiftAnimator;

	private Animator m_CharacterAnimator;
	/// <summary>
	/// Animator on the share buttons' parent; it is held on frame 0 of gameover_share until
	/// SwitchShareBtns plays it.
	/// </summary>
	private Animator m_ShareAnimator;

    [SerializeField]
    private GameObject  m_Screenshot;
    [SerializeField]
    private Text        m_TextScore;
    [SerializeField]
    private Text        m_TextBestScore;
    [SerializeField]
    private GameObject  m_TextNewTitle;
    [SerializeField]
    private Button      m_BtnRestart;
    [SerializeField]
    private Button      m_BtnHome;
    [SerializeField]
    private Button      m_BtnCharacterBuy;
    [SerializeField]
    private Button      m_BtnShare;
    [SerializeField]
    private Button      m_BtnWechatShare;
    [SerializeField]
    private Button      m_BtnNormalShare;
    [SerializeField]
    private Button      m_BtnRank;
    [SerializeField]
    private Button      m_BtnFreeGift;
    [SerializeField]
    private Button      m_BtnVideo;

    private float       m_Score;
    private float       m_Gold;
    /// <summary>
    /// Scene colors of the two buttons, read in Awake before any tint is applied and restored when
    /// a button becomes available again.
    /// </summary>
    private Color 		m_FreeGiftBtnColor;
    private Color 		m_VideoBtnColor;

    private Transform   m_TextNewTransform;
    /// <summary>
    /// Resting position of the new-record title, used as the end point of its slide-in.
    /// </summary>
    private Vector3     m_TextNewInitPos;
    private bool        m_Clockwise;

    /// <summary>
    /// Awake runs before ShowUI or Update can retint the buttons, so the original colors are
    /// captured.
    /// </summary>
    void Awake() {
		m_FreeGiftBtnColor = m_BtnFreeGift.gameObject.GetComponent<Image> ().color;
		m_VideoBtnColor = m_BtnVideo.gameObject.GetComponent<Image> ().color;

        m_TextNewTransform = m_TextNewTitle.transform;
        m_TextNewInitPos = m_TextNewTransform.position;
    }

	void Start () {
        RegisterBtnEvents();
    }

    void Update() {
		FreeGiftBtnControl ();
		CharacterBuyBtnControl ();
    }

    private void RegisterBtnEvents() {
        BindBtnEvents(m_BtnRestart);
        BindBtnEvents(m_BtnHome);
        BindBtnEvents(m_BtnCharacterBuy);
        BindBtnEvents(m_BtnRank);
		BindBtnEvents(m_BtnFreeGift);
        BindBtnEvents(m_BtnVideo);
        BindBtnEvents(m_BtnShare);
        BindBtnEvents(m_BtnWechatShare);
        BindBtnEvents(m_BtnNormalShare);
    }

    /// <summary>
    /// The lambda captures btn, so OnClick receives that button's own GameObject.
    /// </summary>
    private void BindBtnEvents(Button btn) {
        btn.onClick.AddListener(() => {
            OnClick(btn.gameObject);
        });
    }

    private void OnClick(GameObject sender) {
        if (m_InAnimation) {
            return;
        }
        Singleton<UISound>.Instance.PlayButtonClick();
        // Buttons are matched by GameObject name, so the names in the scene must equal these case
        // labels, or the click falls through to default.
        switch(sender.name) {
            case "b_ranking list":
                HEGameKit.ShowLeaderboard();
                break;
			case "b_share":
                // IsChina returns false, so this always shares first and then toggles the share
                // buttons.
                if (IsChina()) {
                    SwitchShareBtns();
                } else {
                    Share();
					SwitchShareBtns();
                }
                break;
			case "share_p":
				Share();
                SwitchShareBtns();
                break;
            case "wechat":
                string text = Singleton<Localizatron>.Instance.Translate("kWechatShareAppMsg", "score", m_Score.ToString());
                HEShareKit.WXShareAppContent(text, text, "default_image_to_share.png", "https://play.google.com/store/apps/details?id=com.beltedor.ToTheLand");
                SwitchShareBtns();
                break;
			case "b_character":
				Singleton<UIManager>.Instance.GotoUI(EUI.CHARACTER_LIST_UI);
				break;

            // Music stops before the ad; HandleShowResult starts it again whatever the result.
            case "video":
                UnitySingleton<GameSound>.Instance.StopMusic();
                AdManager.Instance.ShowAdVideo(new ShowOptions { resultCallback = HandleShowResult });
				break;
			case "gift":
				// A click while the countdown is still positive does nothing.
				if(m_FreeGiftTime > 0.0f)
				{
					return;
				}

				// Records the claim and its timestamp before switching to the gift screen.
				LocalDataManager.Instance.IncGetFreeGiftCount();
				LocalDataManager.Instance.SetFreeGiftForNewTime();
				LocalDataManager.Instance.SetLastGetFreeGiftTime(DateTimeUtils.GetTimeStamp(true));

				Singleton<UIManager>.Instance.GotoUI(EUI.FREE_GIFT_UI);
				break;
            case "b_home":
                Singleton<UIManager>.Instance.GotoUI(EUI.MAIN_UI);
                break;
            case "restart":
                Singleton<UIManager>.Instance.CloseCurrentUI();
                UnitySingleton<GameController>.Instance.GameRestart();
                break;
            default:
                Debug.Log("what a fuck, what button you clicked?");
                break;
        }
    }

    /// <summary>
    /// When the animator is enabled, it is snapped back to frame 0 of gameover_share and disabled;
    /// otherwise it is enabled and the state plays from the start.
    /// </summary>
    private void SwitchShareBtns() {
        if (m_ShareAnimator.enabled) {
            m_ShareAnimator.enabled = true;
            m_ShareAnimator.Play("gameover_share", -1, 0);
            m_ShareAnimator.Update(0.0f);
            m_ShareAnimator.enabled = false;
        } else {
            m_ShareAnimator.enabled = true;
            AnimToStart(m_ShareAnimator, "gameover_share");
        }
    }

    /// <summary>
    /// Uses the saved screenshot file if it exists on disk; otherwise the same text and link go
    /// through ShareWithScreenshot.
    /// </summary>
    private void Share() {
        string sreenshot = UnitySingleton<PhotoManager>.Instance.currentScreenshotFile;
        if (File.Exists(sreenshot)) {
            HEPlatform.Share(Singleton<Localizatron>.Instance.Translate("kScoreShareSNSText", "score", m_Score.ToString()), sreenshot, "https://play.google.com/store/apps/details?id=com.beltedor.ToTheLand");
        } else {
            HEPlatform.ShareWithScreenshot(Singleton<Localizatron>.Instance.Translate("kScoreShareSNSText", "score", m_Score.ToString()), "https://play.google.com/store/apps/details?id=com.beltedor.ToTheLand");
        }
    }

    private bool IsChina() {
        return false;
    }

    public void ShowUI() {
        if (m_GameObject == null) {
            m_GameObject = gameObject;
            m_Animator = m_GameObject.GetComponent<Animator>();

			m_GiftAnimator = m_BtnFreeGift.gameObject.GetComponent<Animator>();

			m_CharacterAnimator = m_BtnCharacterBuy.gameObject.GetComponent<Animator>();
			m_ShareAnimator = m_BtnShare.gameObject.transform.parent.gameObject.GetComponent<Animator>();
        }

        m_GameObject.SetActive(true);
        // Enabling the animator, playing at normalized time 0, forcing Update(0) and disabling it
        // again poses the share panel on its first frame without animating it.
        m_ShareAnimator.enabled = true;
        m_ShareAnimator.Play("gameover_share", -1, 0);
        m_ShareAnimator.Update(0.0f);
        m_ShareAnimator.enabled = false;

        BeforeShowUIProcess();
        ShowUIAnimation();
    }

    /// <summary>
    /// The score is cast to int for the leaderboard and for the interstitial roll.
    /// </summary>
    private void BeforeShowUIProcess() {
        m_Score = GameDataManager.Instance.Score;
        m_TextScore.text = m_Score.ToString();
        m_TextBestScore.text = GameDataManager.Instance.BestScore.ToString();
        HEGameKit.ReportScore((int)m_Score, "ToTheLandRank");

		if (IsCanShowAdmobInterstitial ((int)m_Score)) {
			AdManager.Instance.ShowInterstitial ();
		}

        VideoBtnControl(); //show video button
        m_Screenshot.SetActive(false);
        m_TextNewTitle.SetActive(false);
	}

    /// <summary>
    /// Clicks stay blocked until ShowUIAnimationComplete clears m_InAnimation.
    /// </summary>
    private void ShowUIAnimation() {
        m_InAnimation = true;
        m_Animator.enabled = true;
        AnimToStart(m_Animator, "gameover_chuxian");
    }

    private void ShowUIAnimationComplete() {
        m_InAnimation = false;

        // For a new record, the title slides in over 0.3 s from two screen widths to the right of
        // its resting spot, and the wobble starts repeating every 0.02 s as soon as the slide
        // ends.
        if (GameDataManager.Instance.IsNewRecord) {
            m_TextNewTitle.SetActive(true);
            m_TextNewTransform.rotation = new Quaternion(0, 0, 0, 1);
            m_Clockwise = false;

            iTween.MoveFrom(m_TextNewTitle, iTween.Hash(
                "delay", 0, 
                "easetype", iTween.EaseType.linear,
                "position", new Vector3(m_TextNewInitPos.x + Screen.width * 2, m_TextNewInitPos.y, m_TextNewInitPos.z),
                "time", 0.3f));
			InvokeRepeating("RotationNewTitle", 0.3f, 0.02f);
        }
    }

    private void ScreenshotAnimation() {
        // The screenshot shows only when the game-over screen was reached from the in-game UI.
        EUI ui = Singleton<UIManager>.Instance.GetPrevUI();
        if (ui == EUI.IN_GAME_UI) {
            m_Screenshot.SetActive(true);
            AnimToStart(m_Animator, "gameover_screenshot");
        }
    }
	
	/// <summary>
	/// Wobbles the title: Euler z between 20 and 40 turns it clockwise, and between 330 and 340
	/// (about -20 to -30 degrees) turns it back, so it swings to either side. Each call turns it by
	/// 90 * Time.deltaTime degrees, e.g. 1.5 degrees with a frame time of 1/60 s.
	/// </summary>
	private void RotationNewTitle() {
		Vector3 euler = m_TextNewTransform.rotation.eulerAngles;
		if (euler.z > 20 && euler.z < 40 ) {
			m_Clockwise = true;
		}
		if (euler.z < 340 && euler.z > 330) {
			m_Clockwise = false;
		}
		if (m_Clockwise) {
			m_TextNewTransform.Rotate(new Vector3(0, 0, -90) * Time.deltaTime);
		} else {
			m_TextNewTransform.Rotate(new Vector3(0, 0, 90) * Time.deltaTime);
		}
	}

    public void HideUI() {
		// Stops the repeating wobble before the fade-out.
		CancelInvoke ("RotationNewTitle");
        HideUIAnimation();
    }

    private void HideUIAnimation() {
        m_InAnimation = true;
        // Fades the screen to alpha 0 over 0.3 s, the same delay used by the Invoke below.
        LandUtils.DidFadeIn(gameObject, 0.0f, 0.3f);
        Invoke("OnHideUIAnimationComplete", 0.3f);
    }

    private void OnHideUIAnimationComplete() {
        m_InAnimation = false;
        transform.localScale = new Vector3(0, 0, 0);
        gameObject.SetActive(false);
    }

	/// <summary>
	/// Runs every frame. While gold is at least the cheapest new character's price, the animation
	/// restarts whenever it has reached its end, which makes a repeating pulse; otherwise it is
	/// held on frame 0. E.g. 120 gold against a price of 100 keeps it pulsing.
	/// </summary>
	void CharacterBuyBtnControl() {
		m_Gold = LocalDataManager.Instance.GetGoldCount ();
		
		int minRolePrice = LocalDataManager.Instance.GetNewCharacterMinGold();
		if (m_Gold >= minRolePrice) {
			if(!AnimatorPlaying(m_CharacterAnimator))
			{
				AnimToStart(m_CharacterAnimator, "gameover_new_charactor");
			}
		} else {
			m_CharacterAnimator.Play("gameover_new_charactor", -1, 0);
			m_CharacterAnimator.Update(0.0f);
		}
	}

    /// <summary>
    /// Called on show and after each ad result; when no video is ready, the button is not
    /// interactable and is tinted a fixed blue instead of its scene color.
    /// </summary>
    void VideoBtnControl() {
        bool isVideoReady = AdManager.Instance.IsVideoReady();
        m_BtnVideo.interactable = isVideoReady;
        if (!isVideoReady)
        {
            LandUtils.BtnDisable(m_BtnVideo.gameObject, Color.gray);
            m_BtnVideo.gameObject.GetComponent<Image>().color = new Color(0.35f, 0.5f, 0.75f, 1.0f);
        }
        else
        {
            LandUtils.BtnAvailable(m_BtnVideo.gameObject, Color.white);
            m_BtnVideo.gameObject.GetComponent<Image>().color = m_VideoBtnColor;
        }
    }

    /// <summary>
    /// A remaining time of zero or less makes the gift button available; any positive time shows
    /// the countdown.
    /// </summary>
    void FreeGiftBtnControl() {
		m_FreeGiftTime = LocalDataManager.Instance.GetFreeGiftTime ();
		
		if(m_FreeGiftTime <= 0)
		{
			FreeGiftBtnAvailable();
		}else
		{
			FreeGiftBtnUnAvailable();
		}
	}

	void FreeGiftBtnAvailable() {
		//Replace Color
		LandUtils.BtnAvailable(m_BtnFreeGift.gameObject, Color.white);
		m_BtnFreeGift.gameObject.GetComponent<Image>().color = m_FreeGiftBtnColor;

		m_BtnFreeGift.interactable = true;

		// The child named h holds the label: the translated free-gift text here and the countdown
		// in the unavailable state.
		m_BtnFreeGift.transform.Find("h").GetComponent<Text> ().text = Singleton<Localizatron>.Instance.Translate("kFreeGift");
		m_GiftAnimator.enabled = true;
		if(!AnimatorPlaying(m_GiftAnimator))
		{
			AnimToStart(m_GiftAnimator, "gameover_gift");
		}
	}

	void FreeGiftBtnUnAvailable() {
		//Replace Color
		LandUtils.BtnDisable(m_BtnFreeGift.gameObject, Color.gray);
		m_BtnFreeGift.gameObject.GetComponent<Image>().color = new Color(0.5f, 0.2f, 0.2f, 1.0f);

		// Remaining seconds are truncated to int before formatting, e.g. 125.7 becomes 125.
		string tmpGetGiftTime = DateTimeUtils.GetSecondString ((int)m_FreeGiftTime);
		m_BtnFreeGift.transform.Find ("h").GetComponent<Text> ().text = tmpGetGiftTime;
		m_BtnFreeGift.interactable = false;

		m_GiftAnimator.enabled = true;
		
		// The same freeze as the share panel: play at time 0, force an update, then disable.
		m_GiftAnimator.Play("gameover_gift", -1, 0);
		m_GiftAnimator.Update(0.0f);
		
		m_GiftAnimator.enabled = false;
	}

    public void SetScreenshotImage(Sprite sourceImage) {
        m_Screenshot.GetComponent<Image>().sprite = sourceImage;
    }

	/// <summary>
	/// Returns false for a purchaser. Otherwise the score sets the odds: always at 25 or more;
	/// below that Random.Range(1, 100) yields 1 to 99, so the chance is 49/99 at 15-24, 39/99 at
	/// 8-14, 29/99 at 5-7, 9/99 at 3-4, and zero below 3.
	/// </summary>
	private bool IsCanShowAdmobInterstitial(int score){
		
		if(LocalDataManager.Instance.IsPurchased) {
			return false;
		}
		
		bool flag = false;
		if (score >= 25) {
			flag = true;
		} else if (score >= 15) {
			flag = (UnityEngine.Random.Range(1, 100) < 50);
		} else if (score >= 8) {
			flag = (UnityEngine.Random.Range(1, 100) < 40);
		} else if (score >= 5) {
			flag = (UnityEngine.Random.Range(1, 100) < 30);
		} else if (score >= 3) {
			flag = (UnityEngine.Random.Range(1, 100) < 10);
		}
		return flag;
		
		
	}
	
	
	/// <summary>
	/// Only a finished video adds AppConfig.WatchADGold; a skipped one adds nothing, and finished
	/// or failed results check video readiness again.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			LocalDataManager.Instance.AddGoldCount (AppConfig.WatchADGold);
			VideoBtnControl();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			VideoBtnControl();
			break;
		}
		UnitySingleton<GameSound>.Instance.PlayMusic ();
	}
	
	/// <summary>
	/// Reads layer 0's normalized time clamped to 0..1; once the state reaches its end (time 1 or
	/// more), this returns false.
	/// </summary>
	private bool AnimatorPlaying(Animator animator){
		float normalizedTime = Mathf.Clamp01 (animator.GetCurrentAnimatorStateInfo (0).normalizedTime);
		return normalizedTime < 1;
	}
	/// <summary>
	/// Layer -1 lets the animator find the layer that holds the state, and time 0 starts it from
	/// the beginning.
	/// </summary>
	private void AnimToStart(Animator animator, string state){
		animator.Play(state, -1, 0);
	}
}
