// Stand-in for Unity's uGUI, events and event system: components that hold their values and answer the
// pointer events the host sends them. No layout, no mesh building, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public float scaleFactor = 1f;
		public float referencePixelsPerUnit = 100f;

		public bool isRootCanvas
		{
			get
			{
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					if (t.GetComponent<Canvas>() != null)
					{
						return false;
					}
				}
				return true;
			}
		}
	}

	public class CanvasGroup : Component
	{
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size) { sizeDelta[(int)axis] = size; }
	}

	public static class RectTransformUtility
	{
		// The overlay canvas lies in screen space: a screen point is a world point.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// The camera argument is ignored and the result is always true, unlike Unity, which
			// uses the camera for camera and world space canvases and returns false when the point
			// misses the rectangle's plane.
			localPoint = rect.InverseTransformPoint(screenPoint);
			return true;
		}
	}

	public enum DrivenTransformProperties
	{
		SizeDeltaX = 4096,
		SizeDeltaY = 8192
	}

	public struct DrivenRectTransformTracker
	{
		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
		{
		}

		public void Clear()
		{
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public abstract class UnityEventBase
	{
		protected List<Delegate> m_Calls = new List<Delegate>();

		protected void Call(params object[] args)
		{
			foreach (Delegate call in m_Calls.ToArray())
			{
				// DynamicInvoke wraps any exception a listener throws in a
				// TargetInvocationException, unlike Unity, whose UnityEvent lets the listener's
				// own exception through unwrapped.
				call.DynamicInvoke(args);
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void Invoke() { Call(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void Invoke(T0 arg0) { Call(arg0); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { m_Calls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { Call(arg0, arg1); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { m_Calls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Call(arg0, arg1, arg2); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

	public class EventSystem : UIBehaviour
	{
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public InputButton button;
		public Vector2 position;
		public Vector2 delta;
		public Vector2 scrollDelta;
		public GameObject pointerPress;
		public GameObject pointerDrag;
		public Camera pressEventCamera;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public BaseRaycaster module;
		public int index;
	}

	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract Camera eventCamera { get; }

		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
	}
}

namespace UnityEngine.Sprites
{
	public static class DataUtility
	{
		public static Vector4 GetPadding(Sprite sprite) { return Vector4.zero; }
		public static Vector4 GetOuterUV(Sprite sprite) { return new Vector4(0f, 0f, 1f, 1f); }
		public static Vector4 GetInnerUV(Sprite sprite) { return new Vector4(0f, 0f, 1f, 1f); }
	}
}

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color color;
		public Vector2 uv0;

		public static UIVertex simpleVert { get { UIVertex v = new UIVertex(); v.color = Color.white; return v; } }
	}

	public interface ILayoutController
	{
		void SetLayoutHorizontal();
		void SetLayoutVertical();
	}

	public interface ILayoutSelfController : ILayoutController
	{
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// This does nothing in this stub, unlike Unity, which queues the layout under this rect
		/// for rebuild.
		/// </summary>
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
		}
	}

	public static class LayoutUtility
	{
		/// <summary>
		/// This gives the current rect size on that axis, unlike Unity, which takes the preferred
		/// size from the layout elements on the object.
		/// </summary>
		public static float GetPreferredSize(RectTransform rect, int axis) { return rect.rect.size[axis]; }
	}

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

		public virtual void SetVerticesDirty()
		{
		}

		public virtual void SetNativeSize()
		{
		}

		public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled; }

		protected virtual void OnFillVBO(List<UIVertex> vbo)
		{
		}

		public Rect GetPixelAdjustedRect() { return rectTransform.rect; }
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1
		}

		public Sprite sprite;
		public Type type;

		public Sprite overrideSprite { get { return sprite; } }
		public bool hasBorder { get { return sprite != null && sprite.border.x + sprite.border.y + sprite.border.z + sprite.border.w > 0f; } }
		/// <summary>
		/// This is fixed at 1 in this stub, unlike Unity, which derives it from the sprite's pixels
		/// per unit and the canvas's reference pixels per unit.
		/// </summary>
		public float pixelsPerUnit { get { return 1f; } }

		public override void SetNativeSize()
		{
			if (sprite != null)
			{
				rectTransform.sizeDelta = sprite.rect.size;
			}
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
	{
		bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public virtual bool IsInteractable() { return m_Interactable; }

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
			{
				onClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : Events.UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}

	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : Events.UnityEvent<Vector2>
		{
		}

		public RectTransform content;
		public float elasticity = 0.1f;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		[NonSerialized] Vector2 m_Velocity;

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		float scrollWidth { get { return content.sizeDelta.x - ((RectTransform)transform).sizeDelta.x; } }

		public float horizontalNormalizedPosition
		{
			get { return scrollWidth > 0f ? -content.anchoredPosition.x / scrollWidth : 0f; }
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			m_Velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				// The content moves by the raw horizontal delta only, with no clamping, no
				// elasticity and no onValueChanged call, unlike Unity's ScrollRect.
				content.anchoredPosition += new Vector2(eventData.delta.x, 0f);
			}
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		/// <summary>
		/// This is empty in this stub, so there is no inertia or elastic return after a drag,
		/// unlike Unity, which runs both here.
		/// </summary>
		protected virtual void LateUpdate()
		{
		}
	}
}
