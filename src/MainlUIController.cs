/*
 * Wires the main game screen's pause button. Start caches the AudioSource, then looks up each
 * named control from a table and attaches a click or value-changed listener according to its type.
 * A click plays the shared button sound and then dispatches on the object's name. Pausing sets the
 * engine's pause flag, stops game time through Time.timeScale and shows the pause panel, whose own
 * animation runs on unscaled time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainlUIController : MonoBehaviour
{
	[SerializeField]
	private AudioClip m_BtnClickAudio;

	[SerializeField]
	private GameObject m_PausePanel;

	private AudioSource m_AudioSource;


	// Use this for initialization
	void Awake ()
	{

	}

	void Start ()
	{
		m_AudioSource = GetComponent<AudioSource> ();
		InitValues ();
		bindBtnEvents ();
	}


	/// <summary>
	/// 绑定按钮事件
	/// </summary>
	void bindBtnEvents ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("pauseBtn", "Button");
		foreach (DictionaryEntry entry in ht) {
			string name = entry.Key as string;
			string type = entry.Value as string;
			// GameObject.Find only returns active objects, so each listed control must be active
			// in the scene when Start runs.
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener (delegate() {
					OnClick (btnObj);
				});
			} else if (type == "Toggle") {
				Toggle toggle = btnObj.GetComponent<Toggle> ();
				toggle.onValueChanged.AddListener (delegate(bool isOn) {
					OnValueChanged (btnObj, isOn);
				});
			}
		}
	}


	private void OnClick (GameObject sender)
	{
		//播放按钮点击音效
		Singleton<UISound>.Instance.PlayButtonClick ();

		switch (sender.name) {
		case "pauseBtn":
			Debug.Log ("pause:" + GameEngine.instance.pause);
			GameEngine.instance.pause = true;
			Time.timeScale = 0;
			m_PausePanel.SetActive (true);
			m_PausePanel.GetComponent<PausePanel> ().Show ();
			break;
		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}

	private void OnValueChanged (GameObject sender, bool isOn)
	{
		switch (sender.name) {
		//音效开关层
		case "soundSwitch":
			break;

		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}

	/// <summary>
	/// 初始化值
	/// </summary>
	void InitValues ()
	{

	}


	
}
