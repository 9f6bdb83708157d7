// Stands in for Unity's UnityEngine.UI (uGUI) controls: they hold their state as Unity's do (no drawing, no layout pass).
// Host side: a tap is Button.OnPointerClick / Toggle.OnPointerClick (checks active + interactable like Unity) or onClick.Invoke().
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultUI;
		public static Material defaultGraphicMaterial { get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; return s_DefaultUI; } }
		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual Material material { get => m_Material != null ? m_Material : defaultGraphicMaterial; set => m_Material = value; }
		public virtual Texture mainTexture => material.mainTexture;
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public RectTransform rectTransform => transform as RectTransform;
		public CanvasRenderer canvasRenderer { get { var c = GetComponent<CanvasRenderer>(); if (c == null) c = gameObject.AddComponent<CanvasRenderer>(); return c; } }
		public Canvas canvas => GetComponentInParent<Canvas>();
		public virtual void SetNativeSize() { }
		// Alpha fades finish at once: there is no renderer to animate.
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
		public override Texture mainTexture => m_Font != null ? m_Font.material?.mainTexture : base.mainTexture;
		public override string ToString() => m_Text;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
		[SerializeField] Type m_Type;
		public Type type { get => m_Type; set => m_Type = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : base.mainTexture;
		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null) return;
			// Unity's Image.SetNativeSize first sets anchorMax to anchorMin and scales by
			// pixelsPerUnit. This stub writes only sizeDelta, so with stretched anchors rect.size
			// still adds the parent's share.
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
		public Texture texture { get => m_Texture; set => m_Texture = value; }
		public override Texture mainTexture => m_Texture;
		public override void SetNativeSize()
		{
			if (m_Texture == null || rectTransform == null) return;
			// As with Image, anchorMax is not moved to anchorMin first, which Unity does, so only
			// sizeDelta changes.
			rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		public Transition transition { get => m_Transition; set => m_Transition = value; }
		public Image image { get => m_TargetGraphic as Image; set => m_TargetGraphic = value; }
		public Animator animator => GetComponent<Animator>();
		// Interactable unless a CanvasGroup above says otherwise (as Unity).
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g == null) continue;
				if (!g.interactable) return false;
				if (g.ignoreParentGroups) break;
			}
			return true;
		}
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
		/// <summary>
		/// eventData is never read here or in Button and Toggle. Unity acts only on the left mouse
		/// button, while this stub reacts to any button and to a null eventData.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData) { if (IsActive() && IsInteractable()) Select(); }
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] ToggleGroup m_Group;
		[SerializeField] bool m_IsOn;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn { get => m_IsOn; set => Set(value, true); }
		public ToggleGroup group { get => m_Group; set => SetToggleGroup(value, true); }
		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			var old = m_Group;
			if (old != null) old.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && newGroup != old && isOn && IsActive()) newGroup.NotifyToggleOn(this);
		}
		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			// Unity also requires the group itself to be active and enabled before forcing the
			// toggle on. This stub checks only the group reference and this toggle.
			if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
			{
				m_IsOn = true;
				m_Group.NotifyToggleOn(this);
			}
			if (graphic != null) graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
			if (sendCallback) onValueChanged.Invoke(m_IsOn);
		}
		protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); }
		protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }
		public void NotifyToggleOn(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle)) throw new ArgumentException($"Toggle {toggle} is not part of ToggleGroup {this}");
			foreach (var t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
		}
		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		public bool AnyTogglesOn() => m_Toggles.Exists(t => t.isOn);
		public void SetAllTogglesOff()
		{
			bool old = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (var t in m_Toggles.ToArray()) t.isOn = false;
			m_AllowSwitchOff = old;
		}
	}

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		/// <summary>
		/// Unlike Unity's Slider, there is no public minValue or wholeNumbers, so the lower bound
		/// stays 0 and values are never rounded.
		/// </summary>
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		[SerializeField] Direction m_Direction;
		public Direction direction { get => m_Direction; set => m_Direction = value; }
		public SliderEvent onValueChanged = new SliderEvent();
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
		public virtual float value { get => m_Value; set => Set(value, true); }
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		[SerializeField] float m_Value, m_Size = 0.2f;
		[SerializeField] Direction m_Direction;
		public Direction direction { get => m_Direction; set => m_Direction = value; }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
		public float value
		{
			get => m_Value;
			set => Set(value, true);
		}
		internal void Set(float input, bool sendCallback)
		{
			float old = m_Value;
			m_Value = Mathf.Clamp01(input);
			if (old != value && sendCallback) onValueChanged.Invoke(value);
		}
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] protected string m_Text = string.Empty;
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		[SerializeField] ContentType m_ContentType;
		public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }
		[SerializeField] bool m_ShouldHideMobileInput;
		public bool shouldHideMobileInput { get => m_ShouldHideMobileInput; set => m_ShouldHideMobileInput = value; }
		public string text
		{
			get => m_Text;
			set
			{
				string v = value ?? string.Empty;
				if (m_Text == v) return;
				m_Text = v;
				// The string is kept as given. Unity's setter also trims to characterLimit and
				// drops characters the content type forbids, while here contentType only picks the
				// asterisk mask.
				if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password || contentType == ContentType.Pin ? new string('*', v.Length) : v;
				if (m_Placeholder != null) m_Placeholder.enabled = v.Length == 0;
				onValueChanged.Invoke(v);
			}
		}
		public void Select(bool b) => Select();
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		[SerializeField] RectTransform m_Content, m_Viewport;
		[SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
		Vector2 m_Normalized = new Vector2(0f, 1f);
		public RectTransform content { get => m_Content; set => m_Content = value; }
		[SerializeField] bool m_Horizontal = true;
		public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
		[SerializeField] bool m_Vertical = true;
		public bool vertical { get => m_Vertical; set => m_Vertical = value; }
		public Vector2 velocity { get; set; }
		/// <summary>
		/// Unity's setter also hooks the bar's onValueChanged to this rect, but no listener is
		/// added here, so moving the Scrollbar does not scroll the content.
		/// </summary>
		public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set { m_VerticalScrollbar = value; if (value != null) value.Set(m_Normalized.y, false); } }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		/// <summary>
		/// Unity computes this from the content's bounds. Here the stored value is returned, so
		/// moving content.anchoredPosition directly leaves it unchanged.
		/// </summary>
		public Vector2 normalizedPosition { get => m_Normalized; set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); } }
		public float horizontalNormalizedPosition { get => m_Normalized.x; set => SetNormalizedPosition(value, 0); }
		public float verticalNormalizedPosition { get => m_Normalized.y; set => SetNormalizedPosition(value, 1); }
		public void StopMovement() { velocity = Vector2.zero; }
		// Moves the content over the viewport the way Unity does (content larger than the view scrolls by its hidden length).
		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (m_Normalized[axis] == value) return;
			var view = m_Viewport != null ? m_Viewport : transform as RectTransform;
			if (m_Content != null && view != null)
			{
				float hidden = m_Content.rect.size[axis] - view.rect.size[axis];
				if (hidden > 0f)
				{
					var p = m_Content.anchoredPosition;
					p[axis] += (m_Normalized[axis] - value) * hidden;
					m_Content.anchoredPosition = p;
				}
			}
			m_Normalized[axis] = value;
			var bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
			if (bar != null) bar.Set(value, false);
			onValueChanged.Invoke(m_Normalized);
		}
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal => left + right;
		public int vertical => top + bottom;
	}

	public interface ILayoutElement { }
	public interface ILayoutController { }

	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutController
	{
	}

	/// <summary>
	/// No layout runs, so unlike in Unity, cellSize and spacing never move or resize the children.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Spacing = Vector2.zero;
		public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
		public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
	}

	/// <summary>
	/// Empty: unlike Unity's, it has no fit modes and never resizes the RectTransform.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour, ILayoutController
	{
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
	}
	public class Shadow : BaseMeshEffect
	{
	}
}
