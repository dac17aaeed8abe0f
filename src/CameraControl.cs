/*
 * Turns pointer drags and scroll-wheel input on a UI element into in-game camera rotation and
 * zoom. A left-button drag rotates through InGameCamera.RotateCamera. When a right-button drag
 * begins while waiting or rotating, the mode switches to zoom. The left and right pointers then
 * act as two pinch fingers, and the change in their distance drives InGameCamera.ZoomCamera. The
 * drag callbacks share the mode and the two last-known pointer positions, so begin, drag and end
 * events for each button are expected in that order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent (typeof(RectTransform))]
public class CameraControl : UIBehaviour, IDragHandler, IInitializePotentialDragHandler, IEndDragHandler, IBeginDragHandler, IScrollHandler
{
	private enum MODE
	{
		WAIT, ROTATE, ZOOM
	}

	private MODE _mode = MODE.WAIT;

	/// <summary>
	/// Last position for each button, indexed by the button's int value: left is slot 0, right is
	/// slot 1, and other buttons are not stored.
	/// </summary>
	private Vector2[] _fingerPositions = new Vector2[2];

	public virtual void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left) {
			return;
		}
	}


	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left) {
			_mode = MODE.ROTATE;
		}
		else if (eventData.button == PointerEventData.InputButton.Right) {
			if (_mode == MODE.ROTATE || _mode == MODE.WAIT) {
				_mode = MODE.ZOOM;
			}
		}

		if ((int)eventData.button < 2) {
			_fingerPositions[(int)eventData.button] = eventData.position;
		}
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		if (_mode != MODE.ZOOM) {
			if (eventData.button != PointerEventData.InputButton.Left) {
				return;
			}
			switch (_mode) {
				case MODE.ROTATE:
					if (IsActive()) {
						InGameCamera.RotateCamera(eventData.delta);
					}
					break;
			}
		}
		else if ((int)eventData.button < 2) {
			// pinch
			var prev = (_fingerPositions[1] - _fingerPositions[0]).magnitude;
			// Copies the stored positions so the new distance is measured with only the dragging
			// button moved. For example, fingers 100 px apart moving to 150 px on an 800 px wide
			// screen zoom by 50/800 = 0.0625.
			var fingerPositions = new Vector2[] { _fingerPositions[0], _fingerPositions[1]};
			fingerPositions[(int)eventData.button] = eventData.position;
			var next = (fingerPositions[1] - fingerPositions[0]).magnitude;
			if (!Mathf.Approximately(next - prev, 0)) {
				InGameCamera.ZoomCamera((next - prev) / Screen.width);
			}
		}

		if ((int)eventData.button < 2) {
			_fingerPositions[(int)eventData.button] = eventData.position;
		}
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		// Outside zoom, only a left release resets to waiting. In zoom, releasing left returns to
		// waiting, while releasing right returns to rotate.
		if (_mode != MODE.ZOOM) {
			if (eventData.button != PointerEventData.InputButton.Left) {
				return;
			}
			switch (_mode) {
				default:
					_mode = MODE.WAIT;
					break;
			}
		}
		else if (eventData.button == PointerEventData.InputButton.Left) {
			// pinch
			_mode = MODE.WAIT;
		}
		else if (eventData.button == PointerEventData.InputButton.Right) {
			// pinch
			_mode = MODE.ROTATE;
		}
	}

	public virtual void OnScroll(PointerEventData eventData)
	{
		// Scrolling up (positive y) gives a negative zoom amount, scaled by 0.05 per scroll unit.
		InGameCamera.ZoomCamera(eventData.scrollDelta.y * -0.05f);
	}
}
