/*
 * Recycles a row of equal-width tiles as the target moves right, forming an endless strip. The
 * tiles wait in a queue in order, and each time the target's progress adds up to one tile width,
 * the front tile is moved to the next slot past the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RepeatMove : MonoBehaviour
{
	[SerializeField]
	private Transform m_TargetTransform;
	[SerializeField]
	private float m_ItemWidth;
	[SerializeField]
	private GameObject[] m_Items;

	private float m_StartPos;
	private float m_pos;
	private Queue m_WaterQueue = new Queue();
	private float m_ItemStartPos;

	private float m_ItemHalfWidth;

	private void Start()
	{
		for (int i = 0;i < m_Items.Length; i++) {
			m_WaterQueue.Enqueue(m_Items[i]);
		}
		m_StartPos = m_TargetTransform.position.x;
		m_pos = 0f;
		// A zero width is read from the first tile's sprite bounds.
		if (m_ItemWidth == 0) {
			m_ItemWidth = m_Items[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		}
		m_ItemHalfWidth = m_ItemWidth / 2;

		m_ItemStartPos = m_Items[m_Items.Length - 1].GetComponent<Transform>().localPosition.x + m_ItemHalfWidth;

	}

	private void Update()
	{
		// Progress is sampled in half-width steps, rightward only. Example with width 4: a move of
		// 2.5 adds 2.5 and recycles nothing; a further 2 makes 4.5, so one tile moves and 0.5 is
		// carried.
		if (m_TargetTransform.position.x - m_StartPos >= m_ItemHalfWidth) {
			m_pos += m_TargetTransform.position.x - m_StartPos;
			m_StartPos = m_TargetTransform.position.x;
			if (m_pos >= m_ItemWidth) {
				m_pos -= m_ItemWidth;
				GameObject first = m_WaterQueue.Dequeue() as GameObject;
				Vector3 firstPosition = first.transform.position;
				firstPosition.x = m_ItemStartPos;
				first.transform.position = firstPosition;
				m_WaterQueue.Enqueue(first);
				
				m_ItemStartPos +=  m_ItemWidth;
			}


		}
	}
}
