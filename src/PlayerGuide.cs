/*
 * Runs the first-jump tutorial once. Start blocks jumping, and when the player's tilt first falls
 * between 331 and 332 degrees the engine pauses and guide tips appear. The next Fire1 press
 * outside the UI hides the tips, unpauses, forces a jump, records the guide as done and removes
 * this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerGuide : MonoBehaviour
{
	private bool m_InGuide = false;
	private Transform m_PlayerTransform;
	private Player m_Player;

	private float m_CheckRotationMin = 331f;
	private float m_CheckRotaionMax = 332f;

	public float checkRotationMin
	{
		get {
			return this.m_CheckRotationMin;
		}
		set {
			this.m_CheckRotationMin = value;
		}
	}

	public float checkRotaionMax
	{
		get {
			return this.m_CheckRotaionMax;
		}
		set {
			this.m_CheckRotaionMax = value;
		}
	}


	private void Start()
	{
		m_PlayerTransform = GetComponent<Transform>();
		m_Player = GetComponent<Player>();
		m_Player.jumpAble = false;
	}

	private void Update()
	{
		// The engine is paused here, so Player.Update ignores input and only this path can start
		// the jump.
		if (m_InGuide) {
			if (Input.GetButton("Fire1") && !EventSystem.current.IsPointerOverGameObject()) {
				Singleton<UIManager>.Instance.HideGuideTips();
				m_Player.jumpAble = true;
				GameEngine.instance.pause = false;
				m_Player.Jump();

				GameDataManager.Instance.guided = true;
				Destroy(this);
			}
		}
		else {
			Vector3 rotation = m_PlayerTransform.eulerAngles;
			if (rotation.z >= m_CheckRotationMin && rotation.z <= m_CheckRotaionMax) {
				GameEngine.instance.pause = true;
				m_InGuide = true;
				Singleton<UIManager>.Instance.ShowGuideTips();
			}
		}
	}
}
