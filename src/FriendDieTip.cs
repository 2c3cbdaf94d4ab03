using UnityEngine;

public class FriendDieTip : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer m_Head;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public SpriteRenderer head {
		get {
			return m_Head;
		}
	}

}
