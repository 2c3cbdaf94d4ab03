/*
 * Fades a UI Image in or out: each Start method activates the object, snaps alpha to the opposite
 * end at once, cross-fades to the target over duration, and deactivates the object when that time
 * has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeAlphaPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartFadeOut(float duration)
	{
		gameObject.SetActive (true);
		gameObject.GetComponent<Image> ().CrossFadeAlpha (1, 0, true);
		gameObject.GetComponent<Image> ().CrossFadeAlpha (0, duration, true);
		Invoke ("DisenableActive", duration);
	}

	public void StartFadeIn(float duration)
	{
		gameObject.SetActive (true);
		gameObject.GetComponent<Image> ().CrossFadeAlpha (0, 0, true);
		gameObject.GetComponent<Image> ().CrossFadeAlpha (1, duration, true);
		Invoke ("DisenableActive", duration);
	}

	void DisenableActive()
	{
		gameObject.SetActive (false);
	}
}
