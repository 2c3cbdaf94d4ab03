// Stand-in for Unity's UnityEngine.EventSystems (only what the UI builds on): the click handler interface,
// the event data, and EventSystem (the pointer is over UI during an Engine.Click).
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; }
	}

	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_Current;
		public static EventSystem current
		{
			get
			{
				if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_Current;
			}
		}

		protected virtual void Awake() => s_Current = this;
		public bool IsPointerOverGameObject() => Engine.PointerOverUI;
	}
}
