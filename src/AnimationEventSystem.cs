/*
 * Forwards animation events to code: the animator's events call AnimationEvent(message) and state
 * behaviours call TriggerCompleteEvent; both raise OnAnimationEvent with the message.
 */
using UnityEngine;

public class AnimationEventSystem : MonoBehaviour
{
	public delegate void AnimationEventHandler(AnimationEventArgs e);

	public event AnimationEventHandler OnAnimationEvent;

	public void TriggerCompleteEvent()
	{
		AnimationEvent((int)AnimationEventType.AnimationComplete);
	}

	// Called by the animation clips' events.
	public void AnimationEvent(int message)
	{
		if (OnAnimationEvent != null) {
			OnAnimationEvent(new AnimationEventArgs(message));
		}
	}
}
