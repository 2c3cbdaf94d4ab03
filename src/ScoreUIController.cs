/*
 * Builds the high-score screen. Start wires the back button, then reads GameData's score list and
 * clones a row template for at most the first ten entries, stacking them downward inside the
 * content object. The content's height is then set to fit that many rows so the scroll area
 * matches them. Pressing back pops the scene through Director.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScoreUIController : MonoBehaviour
{
	[SerializeField]
	private GameObject m_ScoreListContent;

	[SerializeField]
	private GameObject m_ScoreListItem;


	// Use this for initialization
	void Start ()
	{
		bindBtnEvents ();
		CreateScoreList ();
	}

	/// <summary>
	/// 绑定按钮事件
	/// </summary>
	void bindBtnEvents ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("backBtn", "Button");
		foreach (DictionaryEntry entry in ht) {
			string name = entry.Key as string;
			string type = entry.Value as string;
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener (delegate() {
					OnClick (btnObj);
				});
			} else if (type == "Scrollbar") {
				Scrollbar bar = btnObj.GetComponent<Scrollbar> ();
				bar.onValueChanged.AddListener (delegate(float value) {
					OnValueChanged (btnObj, value);
				});
			}
		}
	}

	private void OnClick (GameObject sender)
	{
		switch (sender.name) {
		//返回按钮
		case "backBtn":
			//回到Menu场景
			Director.Instance.PopScene (false);
			break;
		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}

	private void OnValueChanged (GameObject sender, float value)
	{
		switch (sender.name) {
		//排行榜滚动条
		case "scoreListbar":
			break;

		default:
			Debug.Log ("undefine name:" + sender.name);
			break;
		}
	}

	/// <summary>
	/// 创建行列表segement
	/// </summary>
	void CreateScoreList ()
	{
		//读取历史数据
		ArrayList historyData = GameData.GetInstance ().scores;
		int count = historyData.Count;
		// Caps the list at ten rows: with 14 stored scores count becomes 10, and with 3 it stays
		// 3.
		count = count > 10 ? 10 : count;

		float y = 0;
		float height = 95;
		for (int i = 0; i < count; i++) {
			ScoreListItem listItem = (Instantiate (m_ScoreListItem, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<ScoreListItem> ();
			listItem.gameObject.SetActive (true);
			listItem.SetIndex (i + 1);
			listItem.SetName ("test" + i);
			// Entries are cast straight to int, so the list must hold boxed ints or the cast
			// throws.
			listItem.SetScore ((int)historyData [i]);
			listItem.transform.SetParent (m_ScoreListContent.transform);
			RectTransform rect = listItem.GetComponent<RectTransform> ();
			// Set after SetParent so the position is relative to the content. Rows step down 95
			// units from y 0, so the third row (i = 2) sits at y = -190.
			rect.localPosition = new Vector3 (0, y, 0);
			rect.localScale = new Vector3 (1, 1, 1);
			//下一项列表往下面移动一个高度
			y -= height;
		}

		//计算content的长度，使其刚好容下所有的列表项
		//获取预置 列表项的高度
		float itemHeight = m_ScoreListItem.GetComponent<RectTransform> ().rect.height;
		// Height is the template's own rect height times the row count; for example, a 95-unit
		// template and 10 rows give 950.
		float contentHeight = itemHeight * count;
		Vector2 size = m_ScoreListContent.GetComponent<RectTransform> ().sizeDelta;
		size.y = contentHeight;
		//重置size
		m_ScoreListContent.GetComponent<RectTransform> ().sizeDelta = size;
	}



	void OnDrag (PointerEventData data)
	{
		Debug.Log ("drag:" + data.position.x + "," + data.position.y);
	}

	void OnScroll (PointerEventData data)
	{
		Debug.Log ("scroll:" + data.position.x + "," + data.position.y);
	}
}
