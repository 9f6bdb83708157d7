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
		public virtual Material materialForRendering => material;
		public virtual Texture mainTexture => material.mainTexture;
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public RectTransform rectTransform => transform as RectTransform;
		public CanvasRenderer canvasRenderer { get { var c = GetComponent<CanvasRenderer>(); if (c == null) c = gameObject.AddComponent<CanvasRenderer>(); return c; } }
		public Canvas canvas => GetComponentInParent<Canvas>();
		public virtual void SetNativeSize() { }
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void SetMaterialDirty() { }
		// Alpha fades finish at once: there is no renderer to animate.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { canvasRenderer.SetColor(target); }
	}

	public abstract class MaskableGraphic : Graphic
	{
		[SerializeField] bool m_Maskable = true;
		public bool maskable { get => m_Maskable; set => m_Maskable = value; }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
		public Font font { get => m_Font; set => m_Font = value; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		[SerializeField] FontStyle m_FontStyle;
		public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
		public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
		[SerializeField] bool m_SupportRichText = true;
		public bool supportRichText { get => m_SupportRichText; set => m_SupportRichText = value; }
		[SerializeField] bool m_ResizeTextForBestFit;
		public bool resizeTextForBestFit { get => m_ResizeTextForBestFit; set => m_ResizeTextForBestFit = value; }
		[SerializeField] float m_LineSpacing = 1f;
		public float lineSpacing { get => m_LineSpacing; set => m_LineSpacing = value; }
		[SerializeField] HorizontalWrapMode m_HorizontalOverflow;
		public HorizontalWrapMode horizontalOverflow { get => m_HorizontalOverflow; set => m_HorizontalOverflow = value; }
		[SerializeField] VerticalWrapMode m_VerticalOverflow;
		public VerticalWrapMode verticalOverflow { get => m_VerticalOverflow; set => m_VerticalOverflow = value; }
		public override Texture mainTexture => m_Font != null ? m_Font.material?.mainTexture : base.mainTexture;
		public override string ToString() => m_Text;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
		[SerializeField] Type m_Type;
		public Type type { get => m_Type; set => m_Type = value; }
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		public FillMethod fillMethod { get => m_FillMethod; set => m_FillMethod = value; }
		[SerializeField] int m_FillOrigin;
		public int fillOrigin { get => m_FillOrigin; set => m_FillOrigin = value; }
		[SerializeField] bool m_FillClockwise = true;
		public bool fillClockwise { get => m_FillClockwise; set => m_FillClockwise = value; }
		[SerializeField] bool m_FillCenter = true;
		public bool fillCenter { get => m_FillCenter; set => m_FillCenter = value; }
		[SerializeField] bool m_PreserveAspect;
		public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : base.mainTexture;
		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null) return;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
		public Texture texture { get => m_Texture; set => m_Texture = value; }
		public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
		public override Texture mainTexture => m_Texture;
		public override void SetNativeSize()
		{
			if (m_Texture == null || rectTransform == null) return;
			rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f), pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f };
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		public Transition transition { get => m_Transition; set => m_Transition = value; }
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		public ColorBlock colors { get => m_Colors; set => m_Colors = value; }
		public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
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
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] ToggleGroup m_Group;
		[SerializeField] bool m_IsOn;
		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group { get => m_Group; set => SetToggleGroup(value, true); }
		public bool isOn { get => m_IsOn; set => Set(value, true); }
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
		public IEnumerable<Toggle> ActiveToggles() => m_Toggles.FindAll(t => t.isOn);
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
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] Direction m_Direction;
		public Direction direction { get => m_Direction; set => m_Direction = value; }
		[SerializeField] RectTransform m_FillRect;
		public RectTransform fillRect { get => m_FillRect; set => m_FillRect = value; }
		[SerializeField] RectTransform m_HandleRect;
		public RectTransform handleRect { get => m_HandleRect; set => m_HandleRect = value; }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
		public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
		public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
		public float normalizedValue { get => Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); set => value = Mathf.Lerp(minValue, maxValue, value); }
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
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
		[SerializeField] int m_NumberOfSteps;
		[SerializeField] Direction m_Direction;
		public Direction direction { get => m_Direction; set => m_Direction = value; }
		[SerializeField] RectTransform m_HandleRect;
		public RectTransform handleRect { get => m_HandleRect; set => m_HandleRect = value; }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
		public int numberOfSteps { get => m_NumberOfSteps; set => m_NumberOfSteps = value; }
		public float value
		{
			get { float v = m_Value; if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1); return v; }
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
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] int m_CharacterLimit;
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public OnChangeEvent onValueChange { get => onValueChanged; set => onValueChanged = value; }
		public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
		public Graphic placeholder { get => m_Placeholder; set => m_Placeholder = value; }
		[SerializeField] ContentType m_ContentType;
		public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }
		[SerializeField] LineType m_LineType;
		public LineType lineType { get => m_LineType; set => m_LineType = value; }
		[SerializeField] bool m_ShouldHideMobileInput;
		public bool shouldHideMobileInput { get => m_ShouldHideMobileInput; set => m_ShouldHideMobileInput = value; }
		[SerializeField] bool m_ReadOnly;
		public bool readOnly { get => m_ReadOnly; set => m_ReadOnly = value; }
		public bool isFocused { get; private set; }
		public int characterLimit { get => m_CharacterLimit; set { m_CharacterLimit = Math.Max(0, value); text = m_Text; } }
		public string text
		{
			get => m_Text;
			set
			{
				string v = value ?? string.Empty;
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
				if (m_Text == v) return;
				m_Text = v;
				if (m_TextComponent != null) m_TextComponent.text = contentType == ContentType.Password || contentType == ContentType.Pin ? new string('*', v.Length) : v;
				if (m_Placeholder != null) m_Placeholder.enabled = v.Length == 0;
				onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(m_Text); }
		public void Select(bool b) => Select();
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		[SerializeField] RectTransform m_Content, m_Viewport;
		[SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
		Vector2 m_Normalized = new Vector2(0f, 1f);
		public RectTransform content { get => m_Content; set => m_Content = value; }
		public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
		[SerializeField] bool m_Horizontal = true;
		public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
		[SerializeField] bool m_Vertical = true;
		public bool vertical { get => m_Vertical; set => m_Vertical = value; }
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		public MovementType movementType { get => m_MovementType; set => m_MovementType = value; }
		[SerializeField] float m_Elasticity = 0.1f;
		public float elasticity { get => m_Elasticity; set => m_Elasticity = value; }
		[SerializeField] bool m_Inertia = true;
		public bool inertia { get => m_Inertia; set => m_Inertia = value; }
		[SerializeField] float m_DecelerationRate = 0.135f;
		public float decelerationRate { get => m_DecelerationRate; set => m_DecelerationRate = value; }
		[SerializeField] float m_ScrollSensitivity = 1f;
		public float scrollSensitivity { get => m_ScrollSensitivity; set => m_ScrollSensitivity = value; }
		public Vector2 velocity { get; set; }
		public Scrollbar horizontalScrollbar { get => m_HorizontalScrollbar; set { m_HorizontalScrollbar = value; if (value != null) value.Set(m_Normalized.x, false); } }
		public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set { m_VerticalScrollbar = value; if (value != null) value.Set(m_Normalized.y, false); } }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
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
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
		public RectOffset padding { get => m_Padding; set => m_Padding = value; }
		public TextAnchor childAlignment { get => m_ChildAlignment; set => m_ChildAlignment = value; }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Spacing = Vector2.zero;
		public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
		public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
		[SerializeField] Corner m_StartCorner;
		public Corner startCorner { get => m_StartCorner; set => m_StartCorner = value; }
		[SerializeField] Axis m_StartAxis;
		public Axis startAxis { get => m_StartAxis; set => m_StartAxis = value; }
		[SerializeField] Constraint m_Constraint;
		public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
		[SerializeField] int m_ConstraintCount = 2;
		public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = value; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;
		public float spacing { get => m_Spacing; set => m_Spacing = value; }
		[SerializeField] bool m_ChildForceExpandWidth = true;
		public bool childForceExpandWidth { get => m_ChildForceExpandWidth; set => m_ChildForceExpandWidth = value; }
		[SerializeField] bool m_ChildForceExpandHeight = true;
		public bool childForceExpandHeight { get => m_ChildForceExpandHeight; set => m_ChildForceExpandHeight = value; }
		[SerializeField] bool m_ChildControlWidth = true;
		public bool childControlWidth { get => m_ChildControlWidth; set => m_ChildControlWidth = value; }
		[SerializeField] bool m_ChildControlHeight = true;
		public bool childControlHeight { get => m_ChildControlHeight; set => m_ChildControlHeight = value; }
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour, ILayoutController
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		[SerializeField] FitMode m_HorizontalFit;
		public FitMode horizontalFit { get => m_HorizontalFit; set => m_HorizontalFit = value; }
		[SerializeField] FitMode m_VerticalFit;
		public FitMode verticalFit { get => m_VerticalFit; set => m_VerticalFit = value; }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}

	public class Mask : UIBehaviour
	{
		[SerializeField] bool m_ShowMaskGraphic = true;
		public bool showMaskGraphic { get => m_ShowMaskGraphic; set => m_ShowMaskGraphic = value; }
		public Graphic graphic => GetComponent<Graphic>();
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		protected Graphic graphic => GetComponent<Graphic>();
	}
	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
		public Vector2 effectDistance { get => m_EffectDistance; set => m_EffectDistance = value; }
		[SerializeField] bool m_UseGraphicAlpha = true;
		public bool useGraphicAlpha { get => m_UseGraphicAlpha; set => m_UseGraphicAlpha = value; }
	}
	public class Outline : Shadow { }

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		[SerializeField] ScaleMode m_UiScaleMode;
		public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
		[SerializeField] ScreenMatchMode m_ScreenMatchMode;
		public ScreenMatchMode screenMatchMode { get => m_ScreenMatchMode; set => m_ScreenMatchMode = value; }
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
		[SerializeField] float m_MatchWidthOrHeight;
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
		[SerializeField] float m_ScaleFactor = 1f;
		public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = value; }
	}

	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		[SerializeField] bool m_IgnoreReversedGraphics = true;
		public bool ignoreReversedGraphics { get => m_IgnoreReversedGraphics; set => m_IgnoreReversedGraphics = value; }
	}
}
