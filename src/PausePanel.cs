/*
 * Runs the pause popup's entry animation and handles its resume button. Show makes the backdrop
 * transparent, shrinks both children to zero scale and sets state 1. Update counts unscaled time
 * and pops the first child in at 0.2 seconds and the second at 0.4 seconds, both measured from
 * Show. The resume button restores game time and hides the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
	//暂停状态， 0正常，1弹窗，2等待
	private int m_State;
	private float m_Elapsed;

	// Use this for initialization
	void Start ()
	{
		bindBtnEvents ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_State > 0) {
			// Unscaled time is needed because this runs while Time.timeScale is 0, and scaled
			// delta would stay zero so neither step would ever fire.
			m_Elapsed += Time.unscaledDeltaTime;
			//弹窗
			if (m_State == 1) {
				//背景0.2秒后开始动画
				if (m_Elapsed >= 0.2f) {
					//背景弹跳动画
					Transform bg = transform.GetChild (0);
					iTween.ScaleTo (bg.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.8f, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
					m_State = 2;
				}
			} else {
				//0.4秒后按钮弹跳出现
				if (m_Elapsed >= 0.4f) {
					Transform titleTf = transform.GetChild (1);
					iTween.ScaleTo (titleTf.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.8f, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
					//等待状态结束
					m_State = 0;
				}
			}
		}
	}

	/// <summary>
	/// 绑定按钮事件
	/// </summary>
	void bindBtnEvents ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("startBtn", "Button");
		foreach (DictionaryEntry entry in ht) {
			string name = entry.Key as string;
			string type = entry.Value as string;
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener (delegate() {
					OnClick (btnObj);
				});
			}
		}
	}


	private void OnClick (GameObject sender)
	{
		switch (sender.name) {
		case "startBtn":
			Debug.Log ("start");
			GameEngine.instance.pause = false;
			Time.timeScale = 1;
			gameObject.SetActive (false);
			break;
		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}


	public void Show ()
	{
		//背景放大动画
		Image bg = gameObject.GetComponent<Image> ();
		// The first call snaps alpha to 0 at once, so the second call fades from zero up to half
		// opacity over one second.
		bg.CrossFadeAlpha(0, 0, true);
		bg.CrossFadeAlpha(0.5f, 1, true);
		Transform bgTf = transform.GetChild (0);
		bgTf.localScale = new Vector3 (0, 0, 1);

		//按钮缩小动画
		Transform titleTf = transform.GetChild (1);
		titleTf.localScale = new Vector3 (0, 0, 1);

		m_State = 1;
		m_Elapsed = 0;
	}
}
