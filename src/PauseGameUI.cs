/*
 * Runs the pause screen. ShowUI freezes the game through Time.timeScale and GameEngine.pause, then
 * plays an entry animation; the resume button sends UIManager to the in-game UI. HideUI plays an
 * exit animation, and the panel is deactivated and time restored only when that animation
 * completes. Every tween and fade here ignores time scale, which lets them run while timeScale is
 * 0. m_IsInAnim stays true during either animation and makes the resume button ignore clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// 游戏暂停的界面
public class PauseGameUI : MonoBehaviour {

	// 继续游戏的按钮及其背景，加入一点动画效果

	public GameObject btnOuter;
	public GameObject btnInner;
	private bool m_IsInAnim = false;

	// Use this for initialization
	void Start () {
		RegisterBtnEvents();
	}

	// 注册按钮点击事件
	private void RegisterBtnEvents() {
		Hashtable btnTable = new Hashtable ();
		btnTable.Add ("BtnResume", "Button");

		foreach (DictionaryEntry item in btnTable) {
			string btnName = item.Key as string;
			string btnType = item.Value as string; 
			GameObject btnObj = GameObject.Find(btnName);

			Button btn = btnObj.GetComponent<Button> ();
			btn.onClick.AddListener(() => {this.OnClick(btnObj);});
		}
	}

	// 点击事件处理函数
	private void OnClick(GameObject sender) {
		if (m_IsInAnim) {
			return;
		}
		Singleton<UISound>.Instance.PlayButtonClick();
		Singleton<UIManager>.Instance.GotoUI(EUI.IN_GAME_UI);
	}

    // 显示UI
    public void ShowUI() {
        gameObject.SetActive(true);
        Time.timeScale = 0f;
        GameEngine.instance.pause = true;
        // Time is frozen before the animation starts, so the tweens must keep ignoretimescale true
        // or they would never advance.
        ShowUIAnimation();
    }

	// 继续游戏按钮背景出现动画
	private void ShowUIAnimation() {
		m_IsInAnim = true;
		// Both circles start at zero; the inner tween's 0.15-second run acts as a delay before
		// BtnInnerScaleIn grows it.
		btnOuter.transform.localScale = Vector3.zero;
		btnInner.transform.localScale = Vector3.zero;
		// btnOuter背景圆放大动画
		iTween.ScaleTo (btnOuter, iTween.Hash (
			"scale", new Vector3 (1, 1, 1), 
			"time", 0.5f, 
			"easetype", iTween.EaseType.easeOutBack,
			"ignoretimescale", true
			));
		// btnInner缩小动画
		iTween.ScaleTo (btnInner, iTween.Hash (
			"scale", Vector3.zero, 
			"time", 0.15f,
			"ignoretimescale", true,
			"oncomplete", "BtnInnerScaleIn",
			"oncompletetarget", gameObject
			));
		// 背景渐变出现动画
		gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
		gameObject.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);
	}

	// btnInner放大动画
	private void BtnInnerScaleIn() {
		// The end of this 0.5-second tween ends the entry animation, about 0.65 seconds after
		// ShowUI.
		iTween.ScaleTo (btnInner, iTween.Hash (
			"scale", new Vector3 (1, 1, 1), 
			"time", 0.5f,
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutBack,
			"oncomplete", "ShowUIAnimationComplete",
			"oncompletetarget", gameObject
			));
	}

	// 出现动画完成之后的响应函数
	private void ShowUIAnimationComplete() {
		// 出现动画播放完成，可以响应点击事件
		m_IsInAnim = false;
	}

	// 隐藏UI
	public void HideUI() {
		HideUIAnimation ();
	}

	// 继续游戏按钮背景消失动画
	private void HideUIAnimation() {
		m_IsInAnim = true;
		gameObject.GetComponent<Image> ().CrossFadeAlpha (1, 0, true);
		gameObject.GetComponent<Image> ().CrossFadeAlpha (0, 0.25f, true);
		// Full size is forced first, so the exit tweens start from the same state even if the
		// entry animation was cut short.
		btnOuter.transform.localScale = new Vector3 (1, 1, 1);
		btnInner.transform.localScale = new Vector3 (1, 1, 1);
		// btnInner消失动画
		iTween.ScaleTo (btnInner, iTween.Hash (
			"scale", Vector3.zero, 
			"time", 0.35f,
            "easetype", iTween.EaseType.easeInBack,
            "ignoretimescale", true
			));
		// btnOuter背景圆消失动画
		iTween.ScaleTo (btnOuter, iTween.Hash (
			"scale", Vector3.zero, 
			"time", 0.5f,
            "easetype", iTween.EaseType.easeInBack,
            "ignoretimescale", true,
			"oncomplete", "HideUIAnimationComplete",
			"oncompletetarget", gameObject
			));
	}

	// 消失动画完成后的响应函数
	private void HideUIAnimationComplete() {
		// 消失动画播放完成，可以响应点击事件
		m_IsInAnim = false;
		// Time resumes only here, after the 0.5-second outer tween, so the game stays frozen
		// during the exit animation.
		gameObject.SetActive (false);
		GameEngine.instance.pause = false;
        Time.timeScale = 1f;
	}

}
