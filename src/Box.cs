/*
 * Marks a floater root: its place in the level (index), its kind, and whether the player stands on
 * it.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
	public enum BoxType
	{
		Normal,
		Exploder,
	}

	[SerializeField]
	private BoxType m_Type = BoxType.Normal;
	private bool m_PlayerOn = false;
	private int m_Index = 0;

	public bool playerOn {
		get {
			return m_PlayerOn;
		}
		set {
			m_PlayerOn = value;
		}
	}

	public int index {
		get {
			return m_Index;
		}
		set {
			m_Index = value;
		}
	}

	public BoxType type {
		get {
			return m_Type;
		}
	}
}
