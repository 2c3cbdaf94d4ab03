/*
 * Holds the kind and amount of a pickup; Player adds value as gold when it touches the reward.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{


	public enum Type
	{
		Gold = 1,
	}
	[SerializeField]
	private Type m_Type;

	[SerializeField]
	private int m_Value = 0;

	public Type type {
		get {
			return this.m_Type;
		}
		set {
			this.m_Type = value;
		}
	}

	public int value {
		get {
			return this.m_Value;
		}
		set {
			this.m_Value = value;
		}
	}
}
