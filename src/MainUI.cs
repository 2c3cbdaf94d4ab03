/*
 * Runs the title screen. It registers the buttons and the sound toggle, applies the saved music
 * setting to AudioListener, and shows the Weibo button when the system language is Chinese and the
 * Facebook button otherwise. Starting the game slides the buttons, logo and tips to the left while
 * the camera moves right. When the camera move ends, iTween calls OnStartGameComplete, which
 * closes this UI and starts GameController. m_InStartAnim blocks clicks during that move. ShowUI
 * records the panels' positions on its first call and restores them on every call, so the screen
 * can be shown again after the slide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// 游戏主界面
public class MainUI : MonoBehaviour {

	public GameObject btnsGO;						// 按钮GameObject(用于过度动画)
	public GameObject startTipsGO;					// 开始游戏文字的GameObject(用于过度动画)
	public GameObject logoGO;						// logo(用于过度动画)

	public GameObject btnWeibo;
	public GameObject btnFacebook;

	// btnsGO的原始位置
	private Vector3 m_BtnsGOPosition;
	// startTipsGO的原始位置
	private Vector3 m_StartTipsGOPosition;
	// logoGO的原始位置
	private Vector3 m_LogoGOPosition;
	
	// 是否正在展示开始游戏的过度动画
	private bool m_InStartAnim = false;

	/// <summary>
	/// Set on the first ShowUI call, which also marks that the original positions are recorded;
	/// HideUI needs ShowUI to have run first.
	/// </summary>
	private GameObject m_GameObject;
	private Toggle m_ToggleSound;

	// Use this for initialization
	void Start () {
		// 注册按钮点击事件
		RegisterBtnEvents ();

		// 更新声音开关
		if (GameDataManager.Instance.MusicEnable) {
			// Pause and volume are set as a pair to turn sound fully on or off, and OnValueChanged
			// applies the same pair.
			AudioListener.pause = false;
			AudioListener.volume = 1;
		} else {
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}

		if (Application.systemLanguage == SystemLanguage.Chinese
		    || Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			btnFacebook.SetActive (false);
		} else {
			btnWeibo.SetActive(false);
		}
	}

	// 注册按钮点击事件
	private void RegisterBtnEvents() {
		Hashtable btnTable = new Hashtable ();
		btnTable.Add ("BtnStartGame", "Button");
		btnTable.Add ("BtnCharacterBuy", "Button");
		btnTable.Add ("BtnShowApp", "Button");
		btnTable.Add ("BtnRate", "Button");
		// The value picks the wiring: a Button gets a click listener, and a Toggle gets a value
		// listener plus a click sound through PointerClickTrigger.
		btnTable.Add ("ToggleSound", "Toggle");
		
		foreach (DictionaryEntry item in btnTable) {
			string btnName = item.Key as string;
			string btnType = item.Value as string; 
			GameObject btnObj = GameObject.Find(btnName);
			if (btnType == "Button")
			{
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener(() => {this.OnClick(btnObj);});
			}
			// 声音控制按钮的Toggle事件
			else if ( btnType == "Toggle")
			{
				Toggle toggle = btnObj.GetComponent<Toggle>();
				toggle.onValueChanged.AddListener((bool isOn) => {this.OnValueChanged(btnObj, isOn);});
				// Toggle changes don't pass through OnClick, so the click sound comes from a
				// PointerClickTrigger that must be on the toggle object.
				toggle.gameObject.GetComponent<PointerClickTrigger>().onPointerClick.AddListener((BaseEventData a) => {	Singleton<UISound>.Instance.PlayButtonClick();});
				if(btnName == "ToggleSound")
				{
					m_ToggleSound = toggle;
					// Set after the listener is added, so if the saved value differs from the
					// toggle's state, OnValueChanged fires and reapplies the audio setting.
					m_ToggleSound.isOn = GameDataManager.Instance.MusicEnable;
				}


			}
		}
		// 注册那两个分享按钮
		Button btnShareFacebook = btnFacebook.GetComponent<Button> ();
		// OnClick matches these by object name, so the objects must be named BtnFacebook and
		// BtnWeibo for their cases to run.
		btnShareFacebook.onClick.AddListener(() => {this.OnClick(btnFacebook);});
		Button btnShareWeibo = btnWeibo.GetComponent<Button> ();
		btnShareWeibo.onClick.AddListener(() => {this.OnClick(btnWeibo);});
	}

	// 点击事件处理函数
	private void OnClick(GameObject sender) {
		// 如果正在播放开始游戏的过度动画则不响应点击事件
		if (m_InStartAnim) {
			return;
		}
		// 播放点击事件的声音
		if(sender.name != "BtnStartGame"){
			Singleton<UISound>.Instance.PlayButtonClick();
		}

		switch (sender.name) {
		case "BtnStartGame":
			// 开始游戏
			StartGameWithAnimation();
			break;
		case "BtnCharacterBuy":
			// 打开小人选择列表
			Singleton<UIManager>.Instance.GotoUI(EUI.CHARACTER_LIST_UI);
			break;
		case "BtnShowApp":
			// 打开Google Play查看我们的其他产品
			Application.OpenURL("https://store.example/apps/developer?id=studio");
			break;
		case "BtnRate":
			// 打开Google Play对应的游戏页面
			HEPlatform.OpenAppWithIdentifier("com.example.totheland", false);
			break;
		case "BtnWeibo":
			// 打开我们的微博页面
			Application.OpenURL("http://social.example/p/studio");
			break;
		case "BtnFacebook":
			// 打开我们的Facebook页面
			Application.OpenURL("https://social.example/studio");
			break;
		default:
			break;
		}
	}

	// Toggle事件的响应函数
	private void OnValueChanged(GameObject sender, bool isOn) {
		switch (sender.name) {
		// 控制声音播放的Toggle
		case "ToggleSound":
			GameDataManager.Instance.MusicEnable = isOn;
			if (isOn){
				AudioListener.pause = false;
				AudioListener.volume = 1;
			} else {
				AudioListener.pause = true;
				AudioListener.volume = 0;
			}
			break;
		default:
			break;
		}

	}

	// 开始游戏的过度动画
	private void StartGameWithAnimation() {
		m_InStartAnim = true;
		// For example, orthographicSize 5 and aspect 0.5625 give 5 * 0.5625 * 400 = 1125 units of
		// leftward slide.
		float width = Camera.main.orthographicSize * Camera.main.aspect * 400;
		iTween.MoveBy (btnsGO, iTween.Hash ("x", -width, "time", 2.1f, "easetype", iTween.EaseType.easeInCubic));
		iTween.MoveBy (logoGO, iTween.Hash ("x", -width, "time", 3.0f, "easetype", iTween.EaseType.easeInCubic));
		logoGO.GetComponent<Image> ().CrossFadeAlpha (0, 3.0f, true);
		iTween.MoveBy (startTipsGO, iTween.Hash ("x", -width, "time", 3.0f, "easetype", iTween.EaseType.easeInCubic));
		startTipsGO.GetComponent<Image> ().CrossFadeAlpha (0, 3.0f, true);
		// Only the camera tween has a completion callback; at 3.5 seconds it is the longest, so
		// the other tweens have already finished when OnStartGameComplete runs.
		iTween.MoveBy (Camera.main.gameObject, iTween.Hash ("x", 7.5f * Camera.main.aspect, "time", 3.5f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "OnStartGameComplete", "oncompletetarget", gameObject));
	}

	// 播放完开始动画，按钮消失后执行的函数
	private void OnStartGameComplete() {
		Singleton<UIManager>.Instance.CloseCurrentUI ();
		// Cleared after closing, so clicks work the next time this screen appears.
		m_InStartAnim = false;
		UnitySingleton<GameController>.Instance.GameStart ();
	}

	// 显示UI
	public void ShowUI() {
		if (m_GameObject == null) {
			m_GameObject = gameObject;
			m_BtnsGOPosition = btnsGO.transform.position;
			m_StartTipsGOPosition = startTipsGO.transform.position;
			m_LogoGOPosition = logoGO.transform.position;
		}
		m_GameObject.SetActive (true);
		btnsGO.transform.position = m_BtnsGOPosition;
		startTipsGO.transform.position = m_StartTipsGOPosition;
		logoGO.transform.position = m_LogoGOPosition;
		// Restores full alpha at once, because the start animation faded these out.
		logoGO.GetComponent<Image> ().CrossFadeAlpha (1, 0, true);
		startTipsGO.GetComponent<Image> ().CrossFadeAlpha (1, 0, true);
	}

	// 隐藏UI
	public void HideUI() {
		m_GameObject.SetActive (false);
	}
}
