/*
 * Wraps the GiftBox on giftBoxGO and turns its events into the polled boxStatus: 0 after OpenGift,
 * 1 once the box has opened, 2 when its animation is all complete.
 */
using UnityEngine;

public class FreeGiftContentUI : MonoBehaviour {

	public GameObject giftBoxGO;
	GiftBox m_GiftBox;
	public int boxStatus = 0;

	public FreeGiftContentUI()
	{
	}
	
	// Use this for initialization
	void Awake () {
		m_GiftBox = giftBoxGO.GetComponent<GiftBox>();

		m_GiftBox.OpenBoxComplete += delegate {
			boxStatus = 1;
		};

		m_GiftBox.AllComplete += delegate {
			boxStatus = 2;
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenGift()
	{
		boxStatus = 0;
		m_GiftBox.StartOpenBox ();
	}

	public void FastForward()
	{
		m_GiftBox.FastForward ();
	}
}
