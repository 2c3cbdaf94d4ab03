/*
 * One row of the score list, filled by ScoreUIController through the three setters for its index,
 * name and score labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreListItem : MonoBehaviour
{
	[SerializeField]
	private Text m_Index;
	[SerializeField]
	private Text m_NameLabel;
	[SerializeField]
	private Text m_Score;


	public void SetIndex (int index)
	{
		m_Index.text = index.ToString ();
	}

	public void SetName (string name)
	{
		m_NameLabel.text = name;
	}

	public void SetScore (int score)
	{
		m_Score.text = score.ToString ();
	}
}
