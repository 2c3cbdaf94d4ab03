/*
 * Runs the gold store screen. Four buy buttons request payments by product id, and the callback
 * set in Start parses the result; on success it adds the matching gold and marks the player as
 * purchased. ShowUI hides the game scene and fades in the title, the tip, the gold bar and the
 * four buttons, which start 0.05 s apart. It keeps a touch mask up and m_IsInAnim set for 0.7 s.
 * HideUI fades the screen out over 0.3 s and then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldStoreUI : MonoBehaviour {
	
	public GameObject m_BtnBuyGoldGO1;
	public GameObject m_BtnBuyGoldGO2;
	public GameObject m_BtnBuyGoldGO3;
	public GameObject m_BtnBuyGoldGO4;
	public GameObject btnGoBack;
	public GameObject btnGoldBar;
	public GameObject touchMask;
	public GameObject itemListContainer;
	public Text title;
	public Text removeADsTip;

	// 锁
	bool m_IsInAnim = false;

    public GoldStoreUI()
	{
	}
	
	// Use this for initialization
	void Start () {
		RegisterBtnEvents ();
	}

    private void RegisterBtnEvents() {
        BindBtnClickEvent(m_BtnBuyGoldGO1);
        BindBtnClickEvent(m_BtnBuyGoldGO2);
        BindBtnClickEvent(m_BtnBuyGoldGO3);
        BindBtnClickEvent(m_BtnBuyGoldGO4);
        BindBtnClickEvent(btnGoBack);
        // This is an assignment, not an addition, so it replaces any callback set before.
        HEGspKit.PaymentComplete = PaymentComplete;
    }

    private void BindBtnClickEvent(GameObject btnObj) {
        Button btn = btnObj.GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClick(btnObj);
        });
    }

    /// <summary>
    /// Expects a message of the form "tothelandiap2,Success": the first field is the product id and
    /// the second the status. Success for id 2 adds 1000 gold. An unknown id adds no gold but still
    /// sets IsPurchased, and a message without a comma throws on args[1].
    /// </summary>
    private void PaymentComplete(object sender, HEGameLibEventArgs e) {
        string[] args = e.Message.Split(',');
        string productskuid = args[0];
        string policyType = args[1];
        
        if (policyType == "Success") {
            if (productskuid == "tothelandiap1") {
                LocalDataManager.Instance.AddGoldCount(400.0f);
            } else if (productskuid == "tothelandiap2") {
                LocalDataManager.Instance.AddGoldCount(1000.0f);
            } else if (productskuid == "tothelandiap3") {
                LocalDataManager.Instance.AddGoldCount(3200.0f);
            } else if (productskuid == "tothelandiap4") {
                LocalDataManager.Instance.AddGoldCount(7200.0f);
            }
            // GameOverUI reads IsPurchased to skip interstitial ads.
            LocalDataManager.Instance.IsPurchased = true;
        }
    }
	
	/// <summary>
	/// Clicks are dropped while m_IsInAnim is set, and buttons are matched by GameObject name.
	/// </summary>
	private void OnClick(GameObject sender) {
        if (m_IsInAnim) {
            return;
        }
        Singleton<UISound>.Instance.PlayButtonClick();
		switch (sender.name) {
    		case "BtnBuyGold1":
                HEGspKit.RequestPayment("tothelandiap1");
			    break;
    		case "BtnBuyGold2":
                HEGspKit.RequestPayment("tothelandiap2");
			    break;
    		case "BtnBuyGold3":
                HEGspKit.RequestPayment("tothelandiap3");
			    break;
    		case "BtnBuyGold4":
                HEGspKit.RequestPayment("tothelandiap4");
			    break;
    		case "BtnGoBack":
                if (m_IsInAnim) {
                    return;
                }
			    Singleton<UIManager>.Instance.ReturnPrevUI();
			    break;
    		default:
			    break;
		}
	}

	/// <summary>
	/// Each fades its button to full alpha over 0.2 s; they exist as methods so that Invoke can
	/// stagger them by name.
	/// </summary>
	void FadeInButton1(){ LandUtils.DidFadeIn(m_BtnBuyGoldGO1, 1, 0.2f); }
	void FadeInButton2(){ LandUtils.DidFadeIn(m_BtnBuyGoldGO2, 1, 0.2f); }
	void FadeInButton3(){ LandUtils.DidFadeIn(m_BtnBuyGoldGO3, 1, 0.2f); }
	void FadeInButton4(){ LandUtils.DidFadeIn(m_BtnBuyGoldGO4, 1, 0.2f); }
	
	public void ShowUI() {
        UnitySingleton<GameController>.Instance.HideBoatAndPlayer();
        UnitySingleton<GameController>.Instance.HideClouds();
        m_IsInAnim = true;
		gameObject.SetActive (true);
        OpenTouchMask(true);
		LandUtils.TextFadeIn (title, 0, 1, 0.7f);
		LandUtils.TextFadeIn (removeADsTip, 0, 1, 0.7f);
		LandUtils.BtnFadeIn (btnGoldBar, 0, 1, 0.7f);
		
		btnGoBack.transform.localScale = Vector3.zero;
		LandUtils.ScaleTo (btnGoBack, Vector3.one, 0.3f, 0.3f, iTween.EaseType.easeOutBack);

		// All four buttons go transparent at once, so the staggered fade-ins start from zero:
		// button 1 now, then buttons 2, 3 and 4 at 0.05, 0.1 and 0.15 s.
		LandUtils.DidFadeIn(m_BtnBuyGoldGO1, 0, 0);
		LandUtils.DidFadeIn(m_BtnBuyGoldGO2, 0, 0);
		LandUtils.DidFadeIn(m_BtnBuyGoldGO3, 0, 0);
		LandUtils.DidFadeIn(m_BtnBuyGoldGO4, 0, 0);
		FadeInButton1 ();
		Invoke ("FadeInButton2", 0.05f);
		Invoke ("FadeInButton3", 0.1f);
		Invoke ("FadeInButton4", 0.15f);
		// 0.7 s matches the text fade length; until then the touch mask blocks input.
		Invoke ("ShowUIAnimationComplete", 0.7f);
	}

	void ShowUIAnimationComplete() {
		OpenTouchMask (false);
        m_IsInAnim = false;
	}
	
	public void HideUI() {
        OpenTouchMask(true);
        HideUIAnimation();
	}

	/// <summary>
	/// The touch mask stays up until HideUIAnimationComplete removes it together with the screen.
	/// </summary>
	void HideUIAnimation() {
        m_IsInAnim = true;
		LandUtils.DidFadeIn(gameObject, 0.0f, 0.3f);
		Invoke("HideUIAnimationComplete", 0.3f);
	}
	
	void HideUIAnimationComplete() {
        m_IsInAnim = false;
        OpenTouchMask(false);
		gameObject.SetActive(false);
	}

	void OpenTouchMask(bool active) {
		touchMask.SetActive (active);
	}
}
