/*
 * Waits m_Delay seconds, then fires the "Attack" animation trigger and stays idle until an
 * animation event ends the attack. OnAttackEvent listens on the AnimationEventSystem, which must
 * sit on the same object for Start to work. Message 100 launches a water pillar, and the
 * AnimationComplete message rearms the timer.
 */
using UnityEngine;

public class Whale: MonoBehaviour {
	[SerializeField] private float m_Elapsed;
	[SerializeField] private float m_Delay = 3;
	[SerializeField] private Vector3 m_WaterpillarOffset;

	private Transform m_Transform;
	private Animator m_Animator;
	private AnimationEventSystem m_AnimationEventSystem;

	private bool m_Attacking;

	// Use this for initialization
	void Start () {
		m_Transform = GetComponent<Transform> ();
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();
		m_AnimationEventSystem.OnAnimationEvent += new AnimationEventSystem.AnimationEventHandler (OnAttackEvent);
		m_Attacking = false;
	}

	// Update is called once per frame
	void Update () {
		if (!m_Attacking) {
			m_Elapsed += Time.deltaTime;
			if (m_Elapsed >= m_Delay) {
				m_Attacking = true;
				m_Animator.SetTrigger ("Attack");
				// The timer does not advance while m_Attacking is set, so the next delay
				// effectively counts from the AnimationComplete message.
				m_Elapsed = 0.0f;
			}
		}
	}

	private void OnAttackEvent(AnimationEventArgs e) {
		if (e.message == 100) {
			Debug.Log ("Do attack");
			Attack ();
		}else if (e.message == (int)AnimationEventType.AnimationComplete) {
			m_Attacking = false;
		}
	}

	private void Attack() {
		// The pillar is placed at the whale's position plus m_WaterpillarOffset, and OnAttackEvent
		// is passed along with it.
		UnitySingleton<WorldEffect>.Instance.PlayWaterpillar (m_Transform.position + m_WaterpillarOffset, new AnimationEventSystem.AnimationEventHandler (OnAttackEvent));
	}

	public float elapsed {
		get { return m_Elapsed; }
		set {m_Elapsed = value;}
	}
}
