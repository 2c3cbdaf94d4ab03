// Stand-in for Unity's UnityEngine.EventSystems (only what the UI builds on): the click handler interface,
// the event data, and EventSystem (whether the pointer is over UI is told by the host: Engine.PointerOverUI).
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public GameObject selectedObject { get; set; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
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
			set => s_Current = value;
		}

		protected virtual void Awake() => s_Current = this;
		protected virtual void OnEnable() => s_Current = this;
		public bool IsPointerOverGameObject() => Engine.PointerOverUI;
		public bool IsPointerOverGameObject(int pointerId) => Engine.PointerOverUI;
	}
}
