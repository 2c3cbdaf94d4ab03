/*
 * Forwards each pointer click on this object to the onPointerClick event assigned in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerClickTrigger : MonoBehaviour, IPointerClickHandler {
	
	public EventTrigger.TriggerEvent onPointerClick;

	public void OnPointerClick(PointerEventData eventData){
		onPointerClick.Invoke (eventData);
	}
}
