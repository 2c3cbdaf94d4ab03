/*
 * Automates jumping for testing. After the player lands on a new floater, it aims at the second
 * created floater and computes the rotation window that should reach it. When the player's tilt
 * enters that window, it jumps and pauses the engine. Pressing Fire1 unpauses and rearms for the
 * next landing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class PlayerDebug : MonoBehaviour
{
	private float m_JumpForce;
	private Transform m_PlayerTransform;
	private Player m_Player;
	private Platform m_Platform;
	private bool m_Calced = false;
	private bool m_WaitOprater = false;
	private float m_RotationMin;
	private float m_RotationMax;

	private GameObject m_CurrentFloter;

	private void Start()
	{
		m_PlayerTransform = GetComponent<Transform>();
		m_Player = GetComponent<Player>();
		m_Platform = UnitySingleton<GameController>.Instance.platform;
		m_JumpForce = m_Player.jumpForce;
		m_CurrentFloter = m_Player.Floater;
	}

	private void Update()
	{
		if (m_WaitOprater) {
			if (Input.GetButton("Fire1")) {
				m_WaitOprater = false;
				m_Calced = false;
				m_CurrentFloter = m_Player.Floater;
				GameEngine.instance.pause = false;
			}
			return;
		}
		if (m_Calced) {
			CheckRotation();
		} else if(m_CurrentFloter != m_Player.Floater){
			CalcJumpableRange();
		}

	}

	private void CheckRotation()
	{
		Vector3 rotation = m_PlayerTransform.eulerAngles;
		if (rotation.z >= m_RotationMin && rotation.z <= m_RotationMax) {
			m_WaitOprater = true;
			GameEngine.instance.pause = true;
			m_Player.Jump();
		}
	}

	private void CalcJumpableRange()
	{
		// Acts only once the platform holds at least two floaters; otherwise it retries next
		// frame.
		ArrayList floaters = m_Platform.createdFloaters;
		if (floaters.Count > 1) {
			m_Calced = true;
			GameObject floater2 = floaters[1] as GameObject;
			float distance = floater2.transform.position.x - m_PlayerTransform.position.x;
			float rightRotation = CalcRightRotation(distance);
			m_RotationMax = rightRotation + 1;
			m_RotationMin = rightRotation - 1;
		}
	}

	/// <summary>
	/// Solves sin = 9.8 * d / v², converts with 90 / PI and subtracts from 360. Example with force
	/// 6 and d = 2: sin 0.544, asin 0.575, 16.5, so 343.5 and a window of 342.5 to 344.5. A d above
	/// v² / 9.8 makes Asin return NaN, and no rotation then matches.
	/// </summary>
	private float CalcRightRotation(float distence)
	{

		float sinV = 9.8f * distence / (m_JumpForce * m_JumpForce);
		float angle = Mathf.Asin(sinV);
		return 360 - angle * 90 / Mathf.PI;
	}
}
