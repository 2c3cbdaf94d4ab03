/*
 * Keeps a label in step with the gold count held by GameData. Start reads the count and shows it,
 * and Update polls every frame, rewriting the text only when the count changes. One button, found
 * in the scene by name, is wired to a handler that switches on that name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GoldPanel : MonoBehaviour
{
	[SerializeField]
	private Text m_GoldText;

	/// <summary>
	/// Last count shown, so Update skips rebuilding the string while nothing changes.
	/// </summary>
	private int m_CurrentGold;

	// Use this for initialization
	void Start ()
	{
		m_CurrentGold = GameData.GetInstance ().gold;
		m_GoldText.text = m_CurrentGold.ToString ();

		BindBtnEvents ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_CurrentGold != GameData.GetInstance().gold) {
			m_CurrentGold = GameData.GetInstance ().gold;
			m_GoldText.text = m_CurrentGold.ToString ();
		}
	}

	private void BindBtnEvents ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("addGoldBtn", "Button");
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
		//点击增加小金人
		case "addGoldBtn":
			break;
		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}
}
