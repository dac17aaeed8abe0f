/*
 * Turns pointer drags over a RectTransform into bomb placement and camera control, using a
 * WAIT/DRAG/ROTATE/ZOOM state machine. A left drag picks up the bomb under the pointer, places a
 * new bomb of the type chosen through SelectBomb, or rotates the camera. A right drag while
 * waiting or rotating switches to pinch zoom, using the stored left and right pointer positions.
 * While dragging, content holds a button's icon, which follows the pointer, and _bomb is moved
 * along a ray into the scene. On release a bomb left off every beam is destroyed and its icon sent
 * back, and the camera target and highlight follow the outcome; OnDisable runs the same cleanup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent (typeof(RectTransform))]
public class BombControl : UIBehaviour, IDragHandler, IInitializePotentialDragHandler, IEndDragHandler, IBeginDragHandler, IScrollHandler
{
	private enum MODE
	{
		WAIT, DRAG, ROTATE, ZOOM
	}

	public BombButton[] bombButtons;

	[SerializeField]
	private RectTransform m_Content;

	private MODE _mode = MODE.WAIT;

	private BombClass _bomb = null;
	private BombClass _bombOnBeam = null;
	private bool _buttonClick;

	private BOMB_TYPE _selectedBombType = BOMB_TYPE.NONE;

	/// <summary>
	/// Last screen positions of the left (index 0) and right (index 1) pointers, treated as the two
	/// fingers of a pinch.
	/// </summary>
	private Vector2[] _fingerPositions = new Vector2[2];

	public InGameZoom zoom;
	public Button explodeButton;

	/// <summary>
	/// Arms placement of a new bomb only if one of that type remains; the button's icon becomes the
	/// drag content.
	/// </summary>
	public void SelectBomb(BombButton bombButton)
	{
		if (BombClass.GetCount(bombButton.bombType) > 0) {
			_selectedBombType = bombButton.bombType;
			content = bombButton.iconRectTransform;
			bombButton.transform.SetParent(transform);
		}
	}

	/// <summary>
	/// With a bomb selected its type is replaced and the result highlighted; otherwise the type
	/// goes to BombClass.SetNextType and the returned type is highlighted. Content is cleared
	/// either way.
	/// </summary>
	public void ChangeBomb(BombButton bombButton)
	{
		if (_bomb != null) {
			_bomb = _bomb.ChangeType(bombButton.bombType);
			SetHighlight(_bomb.type);
		}
		else {
			SetHighlight((BOMB_TYPE)BombClass.SetNextType((int)bombButton.bombType));
		}
		content = null;
	}

	private void SetHighlight(BOMB_TYPE bombType)
	{
		// bombButtons is indexed by type value and must hold at least BOMB_TYPE.TOTAL entries;
		// only the entry whose index equals the type is highlighted.
		for (int i = 0; i < (int)BOMB_TYPE.TOTAL; i++) {
			bombButtons[i].highlight.gameObject.SetActive((int)bombType == i);
		}
	}


	public RectTransform content
	{
		get { return m_Content; }
		set
		{
			m_Content = value;
		}
	}

	public override bool IsActive()
	{
		// Stricter than base.IsActive: it also needs drag content and the tutorial's permission,
		// so OnDrag's DRAG branch does nothing until content is set.
		return base.IsActive() && content != null && Tutorial.CanMoveBomb();
	}

	public virtual void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left) {
			return;
		}

		// Records whether the press hit a clickable object, so OnEndDrag in WAIT mode does not
		// also treat it as a tap on a beam.
		_buttonClick = eventData.pointerPress != null;

		if (base.IsActive() && content == null) {
			// The bomb under the pointer is looked up at press time, and only when no icon is
			// being dragged; OnBeginDrag uses it to choose between picking up and rotating.
			_bombOnBeam = BombClass.GetBomb(Camera.main.ScreenPointToRay(eventData.position), false);
		}
		else {
			_bombOnBeam = null;
		}
	}


	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left) {
			// While the tutorial forbids moving bombs, every left drag rotates the camera.
			if (base.IsActive() && !Tutorial.CanMoveBomb()) {
				_mode = MODE.ROTATE;
			}
			else if (base.IsActive() && content == null) {
				if (_bombOnBeam != null) {
					_bomb = _bombOnBeam;
					_selectedBombType = _bomb.type;
					// Picking up a placed bomb borrows the icon of its type's button as the drag
					// content.
					content = bombButtons[(int)_bomb.type].iconRectTransform;
					_mode = MODE.DRAG;
					BeamClass.HideUnsuitable(_bomb._beam);
				}
				else {
					_mode = MODE.ROTATE;
				}
			}
			else if (_selectedBombType != BOMB_TYPE.NONE) {
				if (BombClass.GetCount(_selectedBombType) > 0) {
					_mode = MODE.DRAG;
					_bomb = BombClass.Create(_selectedBombType, true);
					_bomb.gameObject.SetActive(false);
					BeamClass.HideUnsuitable(null);
				}
				else {
					// Clearing pointerDrag stops the event system from sending further drag events
					// for this pointer.
					eventData.pointerDrag = null;
				}
			}
		}
		else if (eventData.button == PointerEventData.InputButton.Right) {
			if (_mode == MODE.ROTATE || _mode == MODE.WAIT) {
				_mode = MODE.ZOOM;
			}
		}

		// Only left and right (values 0 and 1) fit the two-entry array; the middle button is not
		// stored.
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
				case MODE.DRAG:
					if (IsActive()) {
						Vector2 localPoint;
						if (RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)content.parent, eventData.position, eventData.pressEventCamera, out localPoint))
						{
							content.anchoredPosition = localPoint;
						}
						// Move reports whether the bomb reached a beam; if so the floating icon is
						// hidden, and explode is enabled when that holds or more than one bomb
						// exists, subject to the tutorial.
						var reachBeam = _bomb.Move(Camera.main.ScreenPointToRay(eventData.position));
						bombButtons[(int)_selectedBombType].SetIconVisible(!reachBeam);
						zoom.UpdateShow(reachBeam, _bomb);
						explodeButton.interactable = (reachBeam || BombClass.allBombs.Count > 1) && Tutorial.canExplode;
					}
					break;
				case MODE.ROTATE:
					if (base.IsActive()) {
						InGameCamera.RotateCamera(eventData.delta);
					}
					break;
			}
		}
		else if ((int)eventData.button < 2) {
			// pinch
			var prev = (_fingerPositions[1] - _fingerPositions[0]).magnitude;
			// Only the moving pointer's entry changes in the copy. Example: stored fingers at
			// (0,0) and (100,0) give prev 100; right moving to (150,0) gives next 150, so
			// ZoomCamera gets 50/Screen.width, 0.05 on a 1000-pixel screen.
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
		if (_mode != MODE.ZOOM) {
			if (eventData.button != PointerEventData.InputButton.Left) {
				return;
			}
			switch (_mode) {
				case MODE.DRAG:
					_mode = MODE.WAIT;
					// A bomb released off every beam is destroyed at once and its icon animated
					// back; one left on a beam stays and its icon snaps home.
					if (_bomb != null) {
						BeamClass.UnhideAll();
						var bombOfButtonType = _selectedBombType;
						if (!_bomb.IsOnBeam()) {
							DestroyImmediate(_bomb.gameObject);
							_bomb = null;
							bombButtons[(int)bombOfButtonType].ReturnBomb();
						}
						else {
							bombButtons[(int)bombOfButtonType].ResetIcon();
						}
					}
					if (_bomb != null) {
						InGameCamera.SetTarget(_bomb._beam.transform);
						SetHighlight(_bomb.type);
						Tutorial.StopSetupBomb(_bomb.GetBeam().index);
						explodeButton.interactable = BombClass.allBombs.Count > 0 && Tutorial.canExplode;
					}
					else {
						InGameCamera.SetTarget(null);
						SetHighlight((BOMB_TYPE)BombClass.GetNextType());
						Tutorial.StopSetupBomb(-1);
					}
					zoom.gameObject.SetActive(false);
					break;
				case MODE.WAIT:
					_mode = MODE.WAIT;
					// Presses that began or ended on a clickable object are not treated as a tap
					// on the scene.
					if (!Tutorial.canMoveBomb || eventData.pointerPress != null || _buttonClick) {
						return;
					}
					// The beam under the release point selects its bomb, if any; an empty beam
					// keeps _bomb, while a miss clears it.
					BeamClass selectBeam = BeamClass.GetBeam(Camera.main.ScreenPointToRay(eventData.position));
					if (selectBeam != null) {
						explodeButton.interactable = BombClass.allBombs.Count >= 1 && Tutorial.canExplode;
						if (selectBeam.bomb != null) {
							_bomb = selectBeam.bomb;
							_selectedBombType = _bomb.type;
							InGameCamera.SetTarget(selectBeam.transform);
							SetHighlight(_bomb.type);
							Tutorial.StopSetupBomb(_bomb.GetBeam().index);
							explodeButton.interactable = BombClass.allBombs.Count > 0 && Tutorial.canExplode;
						}
						else {
							InGameCamera.SetTarget(null);
							SetHighlight((BOMB_TYPE)BombClass.GetNextType());
						}
					}
					else {
						_bomb = null;
						InGameCamera.SetTarget(null);
						SetHighlight((BOMB_TYPE)BombClass.GetNextType());
					}
					break;
				default:
					_mode = MODE.WAIT;
					break;
			}
			// Clearing content makes IsActive false until a button or bomb supplies a new icon.
			content = null;
		}
		else if (eventData.button == PointerEventData.InputButton.Left) {
			// pinch
			_mode = MODE.WAIT;
			// Releasing the left finger of a pinch returns to WAIT; releasing the right one goes
			// to ROTATE, so a remaining left finger keeps rotating.
			content = null;
		}
		else if (eventData.button == PointerEventData.InputButton.Right) {
			// pinch
			_mode = MODE.ROTATE;
		}
	}

	public virtual void OnScroll(PointerEventData eventData)
	{
		// Scrolling up (positive y) gives a negative zoom amount, 0.05 per scroll unit.
		InGameCamera.ZoomCamera(eventData.scrollDelta.y * -0.05f);
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		explodeButton.interactable = BombClass.allBombs.Count > 0 && Tutorial.canExplode;
		for (int i = 0; i < (int)BOMB_TYPE.TOTAL; i++) {
			// Only buttons whose bomb type is present stay active, indexed by type value.
			bombButtons[i].gameObject.SetActive (BombClass.IsPresent ((BOMB_TYPE)i));
		}
		SetHighlight ((BOMB_TYPE)BombClass.GetNextType ());
		zoom.gameObject.SetActive (false);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		// Disabling mid-drag repeats OnEndDrag's drop logic so a loose bomb is not left and hidden
		// beams are shown again.
		switch (_mode) {
			case MODE.DRAG:
				if (_bomb != null) {
					BeamClass.UnhideAll ();
					var bombType = _selectedBombType;
					if (!_bomb.IsOnBeam ()) {
						DestroyImmediate (_bomb.gameObject);
						_bomb = null;
						bombButtons [(int)bombType].ReturnBomb ();
					}
					else {
						bombButtons [(int)bombType].ResetIcon ();
					}
				}
				if (_bomb != null) {
					InGameCamera.SetTarget (_bomb._beam.transform);
					SetHighlight (_bomb.type);
					Tutorial.StopSetupBomb (_bomb.GetBeam ().index);
					explodeButton.interactable = BombClass.allBombs.Count > 0 && Tutorial.canExplode;
				}
				else {
					InGameCamera.SetTarget (null);
					SetHighlight ((BOMB_TYPE)BombClass.GetNextType ());
					Tutorial.StopSetupBomb (-1);
				}
				break;
		}
		content = null;
		_mode = MODE.WAIT;
		zoom.gameObject.SetActive (false);
	}
}
