/*
 * Wires the shop screen's buttons by name. Start registers a listener for each control in the
 * table, and every click dispatches on the sender's name. The back button fires the Animator's
 * Leave trigger.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		bindBtnEvents ();
	}

	/// <summary>
	/// 绑定按钮事件
	/// </summary>
	void bindBtnEvents ()
	{
		// A Hashtable does not keep insertion order, so listeners may be attached in any sequence;
		// no step here relies on that order.
		Hashtable ht = new Hashtable ();
		//购买金币
		ht.Add ("buyGoldBtn1", "Button");
		ht.Add ("buyGoldBtn2", "Button");
		ht.Add ("buyGoldBtn3", "Button");
		//购买道具
		ht.Add ("buyGoldBtn4", "Button");
		ht.Add ("backBtn", "Button");
		foreach (DictionaryEntry entry in ht) {
			string name = entry.Key as string;
			string type = entry.Value as string;
			Debug.Log (name);
			// If a listed name is missing or inactive, Find returns null and the GetComponent call
			// below throws.
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener (delegate() {
					OnClick (btnObj);
				});
			} else if (type == "Toggle") {
				Toggle toggle = btnObj.GetComponent<Toggle> ();
				toggle.onValueChanged.AddListener (delegate(bool isOn) {
				});
			}
		}
	}


	private void OnClick (GameObject sender)
	{
		switch (sender.name) {

		//点击移除广告按钮
		case "removeAdBtn":
			break;

		//点击购买1 金人按钮
		case "buyGoldBtn1":
			break;

		//点击购买2 金人按钮
		case "buyGoldBtn2":
			break;

		//点击购买3 金人按钮
		case "buyGoldBtn3":
			break;

		//点击购买4 道具金人按钮
		case "buyGoldBtn4":
			break;

		//点击返回按钮
		case "backBtn":
			Debug.Log ("back");
			GetComponent<Animator> ().SetTrigger ("Leave");
			break;

		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}

}
