/*
 * Drives the in-game overlay by copying the score from GameDataManager into a Text, wiring the
 * pause button to the pause screen, and animating the guide text and the two score tips. Start
 * must run before either tip is shown, because it records the start positions the tips are reset
 * to. Each tip keeps one stored coroutine, and showing a tip stops any pending hide so an earlier
 * timer can't hide a newer tip. iTween calls this component back by method name when a tip's move
 * ends, and that callback starts a delayed hide coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

// 游戏进行时的Banner
public class InGameUI : MonoBehaviour {

	public Text textScore;                                // 分数
	public GameObject textGuildTipsGO;                // 引导文本
	public GameObject scoreGoodTip;                    // 通过一个管子的提示Banner
	public GameObject scorePerfectTip;                // 完美通过一个管子的提示Banner

	/// <summary>
	/// Last score written to textScore; Update compares against it so the text is rebuilt only when
	/// the score changes.
	/// </summary>
	private float m_score;
	private Vector3 m_ScoreGoodTipStartPosition;
	/// <summary>
	/// Pending delayed hide for the good tip, or null when none is running; the coroutine clears it
	/// itself when it finishes.
	/// </summary>
	private IEnumerator m_ScoreGoodTipHideCoroutine = null;
	private Vector3 m_ScorePerfectTipStartPosition;
	private IEnumerator m_ScorePerfectTipHideCoroutine = null;

	// Use this for initialization
	void Start () {
		RegisterBtnEvents();
		// Captured once here; both Show methods move the tips back to these positions before each
		// animation, so repeated shows don't drift.
		m_ScoreGoodTipStartPosition = scoreGoodTip.GetComponent<Transform>().position;
		m_ScorePerfectTipStartPosition = scorePerfectTip.GetComponent<Transform>().position;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_score != GameDataManager.Instance.Score) {
			m_score = GameDataManager.Instance.Score;
			textScore.text = m_score.ToString();
		}
	}

	// 注册按钮点击事件
	private void RegisterBtnEvents() {
		Hashtable btnTable = new Hashtable ();
		// The key is the scene object name that GameObject.Find looks up, and it is also the name
		// OnClick switches on.
		btnTable.Add ("BtnPuase", "Button");

		foreach (DictionaryEntry item in btnTable) {
			string btnName = item.Key as string;
			string btnType = item.Value as string; 
			GameObject btnObj = GameObject.Find(btnName);
			
			Button btn = btnObj.GetComponent<Button> ();
			// The lambda captures btnObj, so OnClick receives the clicked object and dispatches on
			// its name.
			btn.onClick.AddListener(() => {this.OnClick(btnObj);});
		}
	}

	// 点击事件处理函数
	private void OnClick(GameObject sender) {
		Singleton<UISound>.Instance.PlayButtonClick();
		// The overlay is hidden before GotoUI switches to the pause screen.
		this.HideUI();
		switch (sender.name) {
		case "BtnPuase":
			// 暂停
			Singleton<UIManager>.Instance.GotoUI(EUI.PAUSE_GAME_UI);
			break;
		default:
			break;

		}
	}

	// 显示UI
	public void ShowUI() {
		// Resyncs m_score so the text is correct the moment the panel appears and Update doesn't
		// rewrite the same value.
		m_score = GameDataManager.Instance.Score;
		textScore.text = m_score.ToString();

		gameObject.SetActive (true);
		textScore.gameObject.SetActive (true);
	}

	// 隐藏UI
	public void HideUI() {

		gameObject.SetActive (false);
		textScore.gameObject.SetActive (false);
	}

	public void ShowGuideTips() {
		textGuildTipsGO.SetActive (true);

		// Every Graphic under the guide tips snaps to transparent, then fades to opaque over two
		// seconds while ignoring time scale.
		Component[] comps = textGuildTipsGO.GetComponentsInChildren<Component> ();
		foreach (var item in comps) {
			if (item is Graphic) {
				(item as Graphic).CrossFadeAlpha(0, 0, true);
				(item as Graphic).CrossFadeAlpha(1.0f, 2.0f, true);
			}
		}
	}

	public void HideGuideTips() {
		textGuildTipsGO.SetActive (false);
	}

	public void ShowScoreGoodTip() {
		if (m_ScoreGoodTipHideCoroutine != null) 
		{ 
			StopCoroutine(m_ScoreGoodTipHideCoroutine); 
	 	}
		// For example, orthographicSize 5 gives 5 * 2 * 100 = 1000, and aspect 0.5625 makes width
		// 562.5, which is then raised to Screen.width if that is larger.
		float height = Camera.main.orthographicSize * 2 * 100;
		float width = height * Camera.main.aspect;
		width = Mathf.Max (width, Screen.width);
		// The tip flies in from one width to the right of and 100 units above its start position.
		Vector3 tips_to = m_ScoreGoodTipStartPosition;
		tips_to.x += width;
		tips_to.y += 100;
		scoreGoodTip.SetActive (true);
		// The reset must come first, because MoveFrom animates from tips_to back to the object's
		// current position.
		scoreGoodTip.GetComponent<Transform>().position = m_ScoreGoodTipStartPosition;
		// When the move ends, iTween calls onShowScoreGoodTipComplete on this object by name, and
		// that call schedules the hide.
		iTween.MoveFrom(scoreGoodTip, iTween.Hash("position", tips_to, "time", 1.0f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "onShowScoreGoodTipComplete", "oncompletetarget", gameObject));
		
	}

	public void HideScoreGoodTip() {
		// The enumerator is stored so that a later ShowScoreGoodTip can stop it.
		m_ScoreGoodTipHideCoroutine = onHideScoreGoodTipComplete (0.5f);
		StartCoroutine (m_ScoreGoodTipHideCoroutine);
	}

	void onShowScoreGoodTipComplete() {
		HideScoreGoodTip ();
	}

	IEnumerator onHideScoreGoodTipComplete(float delay) {
		yield return new WaitForSeconds (delay);
		// Cleared before hiding so the next show doesn't try to stop a coroutine that has already
		// finished.
		m_ScoreGoodTipHideCoroutine = null;
		scoreGoodTip.SetActive (false);
	}

	public void ShowScorePerfectTip() {
		if (m_ScorePerfectTipHideCoroutine != null) 
		{ 
			StopCoroutine(m_ScorePerfectTipHideCoroutine); 
	 	}
		// The tip rises from 80 units below its start while fading in over the same 0.8 seconds.
		Vector3 tips_to = m_ScorePerfectTipStartPosition;
		tips_to.y -= 80;
		scorePerfectTip.SetActive (true);
		scorePerfectTip.GetComponent<Transform>().position = m_ScorePerfectTipStartPosition;
		iTween.MoveFrom(scorePerfectTip, iTween.Hash("position", tips_to, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "OnShowScorePerfectTipComplete", "oncompletetarget", gameObject));
		// These fades pass ignoreTimeScale false, so unlike the guide tips they follow
		// Time.timeScale.
		scorePerfectTip.GetComponent<Text>().CrossFadeAlpha(0, 0, false);
		scorePerfectTip.GetComponent<Text>().CrossFadeAlpha(1.0f, 0.8f, false);
	}

	public void HideScorePerfectTip() {
		// The fade-out and the delayed deactivation both take 0.5 seconds, so the text is already
		// invisible when it is disabled.
		scorePerfectTip.GetComponent<Text>().CrossFadeAlpha(0, 0.5f, false);
		m_ScorePerfectTipHideCoroutine = OnHideScorePerfectTipComplete (0.5f);
		StartCoroutine (m_ScorePerfectTipHideCoroutine);
	}

	void OnShowScorePerfectTipComplete() {
		// Holds the tip for 0.5 seconds; after that, HideScorePerfectTip replaces the stored
		// coroutine with the fade-out one, giving about one second on screen after the move.
		m_ScorePerfectTipHideCoroutine = WillHideScorePerfectTip (0.5f);
		StartCoroutine (m_ScorePerfectTipHideCoroutine);
	}

	IEnumerator WillHideScorePerfectTip(float delay) {
		yield return new WaitForSeconds (delay);
		m_ScorePerfectTipHideCoroutine = null;
		HideScorePerfectTip ();
	}

	IEnumerator OnHideScorePerfectTipComplete(float delay) {
		yield return new WaitForSeconds (delay);
		m_ScorePerfectTipHideCoroutine = null;
		scorePerfectTip.SetActive (false);
	}
}
