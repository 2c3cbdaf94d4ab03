/*
 * On the gift box: its opening animation calls OnAnimEvent (1 show gold, 2 close), passed on to
 * onAnimEvent's listeners (GameOverUIController.GiftAnimEvent).
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class GiftOpenHandler : MonoBehaviour
{
	[Serializable]
	public class AnimEvent : UnityEvent<int> {}

	public AnimEvent onAnimEvent = new AnimEvent ();

	public void OnAnimEvent (int type)
	{
		onAnimEvent.Invoke (type);
	}
}
