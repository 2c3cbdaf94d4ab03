/*
 * Keeps the player stuck to the floater part it stands on: each LateUpdate, after the floater has
 * moved, the player's foot is put on the target's local point adsorbPosition and the player takes
 * the target's z rotation. Setting range makes it clamp adsorbPosition into that local rect.
 */
using UnityEngine;

public class Adsorb : MonoBehaviour
{
	[SerializeField]
	private bool m_Enable = false;
	[SerializeField]
	private Transform m_TargetTransform;
	private Vector3 m_AdsorbPosition = Vector3.zero;
	private Rect m_Range;
	private bool m_HaveRange = false;

	private Transform m_Transform;
	private Player m_Player;

	void Awake()
	{
		m_Transform = GetComponent<Transform>();
		m_Player = GetComponent<Player>();
	}

	void LateUpdate()
	{
		if (!m_Enable || m_TargetTransform == null) {
			return;
		}
		if (m_HaveRange) {
			m_AdsorbPosition.x = Mathf.Clamp(m_AdsorbPosition.x, m_Range.xMin, m_Range.xMax);
			m_AdsorbPosition.y = Mathf.Clamp(m_AdsorbPosition.y, m_Range.yMin, m_Range.yMax);
		}
		Vector3 angles = m_Transform.eulerAngles;
		angles.z = m_TargetTransform.eulerAngles.z;
		m_Transform.eulerAngles = angles;
		m_Transform.position = m_TargetTransform.TransformPoint(m_AdsorbPosition) - m_Transform.rotation * m_Player.footOffset;
	}

	public void SetWorldAdsorbPosition(Vector3 worldFootPosition)
	{
		m_AdsorbPosition = m_TargetTransform.InverseTransformPoint(worldFootPosition);
	}

	public Transform targetTransform {
		get {
			return m_TargetTransform;
		}
		set {
			m_TargetTransform = value;
		}
	}

	public bool enable {
		get {
			return m_Enable;
		}
		set {
			m_Enable = value;
		}
	}

	public Rect range {
		get {
			return m_Range;
		}
		set {
			m_Range = value;
			m_HaveRange = true;
		}
	}

	public bool haveRange {
		get {
			return m_HaveRange;
		}
		set {
			m_HaveRange = value;
		}
	}

	public Vector3 adsorbPosition {
		get {
			return m_AdsorbPosition;
		}
		set {
			m_AdsorbPosition = value;
		}
	}
}
