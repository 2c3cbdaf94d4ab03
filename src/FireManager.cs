/*
 * Waits m_Delay seconds, then calls GameStart on the GameController component of the object tagged
 * GameController, logging a message if none is found. It then destroys its own object, so this
 * runs once.
 */
using UnityEngine;

public class FireManager : MonoBehaviour {

	[SerializeField]
	private float m_Delay = 0f;
	private float m_Elapsed = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Delay) {
			GameObject target = GameObject.FindGameObjectWithTag("GameController");
			GameController controller = null;
			if(target != null) {
				controller = target.GetComponent<GameController>();
			}
			if(controller) {
				controller.GameStart();
			} else {
				Debuger.Log("Cannot find 'GameController' script");
			}
			enabled = false;
			Destroy(gameObject);
		}
	}
}
