// Stands in for Unity's UnityEngine.EventSystems: UIBehaviour (base of the uGUI controls), EventSystem and pointer event data.
// Host side: EventSystem.current.SetPointerOver(pointerId, gameObjectOrNull) says what a pointer/finger is over
// (IsPointerOverGameObject reads it); Selectable.OnPointerDown selects the control (currentSelectedGameObject), as Unity.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public int clickCount { get; set; } = 1;
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;
		internal static void EngineReset() { s_Current = null; }
		readonly Dictionary<int, GameObject> m_PointerOver = new Dictionary<int, GameObject>();
		GameObject m_Selected;
		public static EventSystem current { get => s_Current != null ? s_Current : null; set => s_Current = value; }
		public GameObject currentSelectedGameObject => m_Selected != null ? m_Selected : null;
		public bool alreadySelecting { get; private set; }
		/// <summary>
		/// In this stub only the stored selection changes, unlike Unity, which also sends
		/// OnDeselect to the old object and OnSelect to the new one. The pointer overload below
		/// ignores its event data.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (alreadySelecting) return;
			alreadySelecting = true;
			m_Selected = selected;
			alreadySelecting = false;
		}
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => SetSelectedGameObject(selected);
		public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
		public bool IsPointerOverGameObject(int pointerId) => m_PointerOver.TryGetValue(pointerId, out var go) && go != null;
		// host side
		protected override void OnEnable() { base.OnEnable(); if (s_Current == null) s_Current = this; }
		protected override void OnDisable() { if (s_Current == this) s_Current = null; base.OnDisable(); }
	}
}
