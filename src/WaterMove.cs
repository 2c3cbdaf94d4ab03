/*
 * Keeps a row of water tiles under a target moving right by moving the leftmost tile to the right
 * end each time the target covers one tile width. Reset must run first, because Update takes tiles
 * from the queue that Reset fills.
 */
using System.Collections;
using UnityEngine;

public class WaterMove : MonoBehaviour
{
	[SerializeField]
	private Transform m_TargetTransform;

    [SerializeField]
    private GameObject[] m_Waters;

    [SerializeField]
	private float m_StartPos;
	[SerializeField]
	private float m_pos;
    [SerializeField]
    private float m_ItemStartPos;

	[SerializeField]
	private float m_WaterItemWidth = 1;
	private float m_WaterItemHalfWidth;

	private Queue m_WaterQueue = new Queue();

	void Start()
	{
		m_WaterItemHalfWidth = m_WaterItemWidth / 2;
	}

	void Update()
	{
		// Only rightward moves of at least half a tile count. With width 1, a move of 0.6 adds 0.6
		// to m_pos, and a second move of 0.6 brings it to 1.2.
		if(m_TargetTransform.position.x - m_StartPos >= m_WaterItemHalfWidth)
		{
			m_pos += m_TargetTransform.position.x - m_StartPos;
			m_StartPos = m_TargetTransform.position.x;
			// At most one tile moves per frame; the rest carries over, so 1.2 moves one tile and
			// leaves 0.2.
			if(m_pos >= m_WaterItemWidth)
			{
				m_pos -= m_WaterItemWidth;
				var waterItem = m_WaterQueue.Dequeue() as GameObject;
				var pos = waterItem.transform.localPosition;
				pos.x = m_ItemStartPos;
                waterItem.transform.localPosition = pos;
				m_WaterQueue.Enqueue(waterItem);
                m_ItemStartPos += m_WaterItemWidth;
			}
		}
	}

	/// <summary>
	/// Lays tiles at 0, w, 2w and so on; with three tiles of width 1 the next recycled tile goes to
	/// 3.
	/// </summary>
	public void Reset()
	{
		m_WaterQueue.Clear();
		for(int i = 0; i < m_Waters.Length; i++)
		{
			var pos = m_Waters[i].transform.localPosition;
			pos.x = i * m_WaterItemWidth;
			m_Waters[i].transform.localPosition = pos;
			m_WaterQueue.Enqueue(m_Waters[i]);
		}
		m_StartPos = m_TargetTransform.position.x;
		m_pos = 0;
		m_ItemStartPos = m_Waters[m_Waters.Length - 1].GetComponent<Transform>().localPosition.x + m_WaterItemWidth;

	}
}
