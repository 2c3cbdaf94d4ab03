using UnityEngine;

/// <summary>
/// Logs each 2D collision and trigger entering this object to the console. Start and Update do
/// nothing.
/// </summary>
public class TestColliderEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log("CollisionEnter:" + coll);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("TriggerEnter:" + other);
    }
}
