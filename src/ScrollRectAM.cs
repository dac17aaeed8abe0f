/*
 * Turns a horizontal ScrollRect into a pager over count locations. Left-button drags set
 * _startedDrag and make the canvas group non-interactive. OnEndDrag or ScrollTo picks a page and
 * converts it into a content x target. LateUpdate replaces the base ScrollRect's and glides the
 * content there; once velocity reaches zero it re-enables input, records currentLocation and sets
 * the unlock animator flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectAM : ScrollRect 
{
	private Vector2 prevPosition = Vector3.zero;

	bool _startedDrag = false;
	public CanvasGroup canvasGroup;
	public int count = 4;
	[System.NonSerialized]
	public int currentLocation = -1;
	float _target;

	public Animator unlock;

	public override void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}

		// A touch that lands while the content is still moving counts as a drag, so the press does
		// not reach the buttons.
		if (velocity != Vector2.zero)
		{
			_startedDrag = true;
			canvasGroup.interactable = false;
		}

		base.OnInitializePotentialDrag(eventData);
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}

		_startedDrag = true;
		canvasGroup.interactable = false;
		base.OnBeginDrag(eventData);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}

		base.OnEndDrag(eventData);
		if (_startedDrag)
		{
			// Turns the normalized position into a page index. A fast leftward fling (x velocity
			// below -10) rounds up to the next page, a rightward one rounds down, and a slow
			// release rounds to the nearest page.
			_target = horizontalNormalizedPosition * (count - 1);
			if (velocity.x < -10)
			{
				_target = Mathf.Ceil(_target);
			}
			else if (velocity.x > 10)
			{
				_target = Mathf.Floor(_target);
			}
			else
			{
				_target = Mathf.Round(_target);
				// A unit velocity is set because LateUpdate moves the content only while velocity
				// is non-zero.
				velocity = (_target > horizontalNormalizedPosition * (count - 1) ? -1 : 1) * Vector2.right;
			}			

			_target = Mathf.Clamp01(_target / (count - 1f));
			// Maps the page to an anchored x: with count 4 and page 2, the clamped fraction is
			// 2/3, giving -0.5 × content width.
			_target = -content.sizeDelta.x * ((_target / count) * (count - 1));
		}

		_startedDrag = false;
	}

	protected override void LateUpdate()
	{
		Vector2 velocityTemp = velocity;

		if (velocityTemp != Vector2.zero && !_startedDrag)
		{
			float x = velocityTemp.x;
			Vector2 contentAnchoredPosition = content.anchoredPosition;
			// elasticity serves as the smoothing time, and unscaled delta time keeps the glide
			// unaffected by Time.timeScale.
			contentAnchoredPosition.x = Mathf.SmoothDamp(content.anchoredPosition.x, _target, ref x, elasticity, Mathf.Infinity, Time.unscaledDeltaTime);
			// Within 4 units the content snaps to the target and velocity is zeroed, which lets
			// the rest branch below run.
			if (Mathf.Abs(contentAnchoredPosition.x - _target) < 4)
			{
				x = 0;
				contentAnchoredPosition.x = _target;
			}
			content.anchoredPosition = contentAnchoredPosition;
			velocityTemp.x = x;
		}
		
		if (_startedDrag)
		{
			// While dragging, velocity follows the measured movement per unscaled second, eased in
			// at ten times the frame time.
			Vector2 nextVelocity = (content.anchoredPosition - prevPosition) / Time.unscaledDeltaTime;
			velocityTemp = Vector2.Lerp(velocityTemp, nextVelocity, Time.unscaledDeltaTime * 10f);
		}
		else if (velocityTemp == Vector2.zero)
		{
			canvasGroup.interactable = true;
			// The location index is the content offset measured in button widths.
			currentLocation = Mathf.RoundToInt(content.anchoredPosition.x / -CONST.LOCATION_SELECT_BUTTON_WIDTH);

			// The unlock prompt shows for locations 1 to 3 only while that location is locked and
			// no upgrade was bought.
			bool offerUnlock = ((currentLocation == 1 && !PlayerProgressDM3D.IsLocationUnlock(1)) ||
				(currentLocation == 2 && !PlayerProgressDM3D.IsLocationUnlock(2)) ||
				(currentLocation == 3 && !PlayerProgressDM3D.IsLocationUnlock(3))) && !DM3D_Purchase.WasUpgrade();
			unlock.SetBool("unlock", offerUnlock);
		}

		velocity = velocityTemp;

		// onValueChanged fires only when the content has moved since the last frame.
		if (prevPosition != content.anchoredPosition)
		{
			prevPosition = content.anchoredPosition;
			onValueChanged.Invoke(content.anchoredPosition);
		}
	}

	protected override void OnEnable()
	{
		prevPosition = content.anchoredPosition;

		// Restores the last settled location or, if none has been recorded yet, the saved current
		// location, before the base ScrollRect starts.
		if (currentLocation >= 0)
		{
			prevPosition.x = currentLocation * -CONST.LOCATION_SELECT_BUTTON_WIDTH;
		}
		else
		{
			prevPosition.x = PlayerProgressDM3D.GetCurrentLocation() * -CONST.LOCATION_SELECT_BUTTON_WIDTH;
		}

		content.anchoredPosition = prevPosition;
		onValueChanged.Invoke(content.anchoredPosition);
		
		base.OnEnable();
	}

	public void ScrollTo(int index)
	{
		_target = index;
		// The sign of the unit velocity points toward the target so that LateUpdate starts the
		// glide; the index is then converted exactly as in OnEndDrag.
		velocity = ((_target > horizontalNormalizedPosition * (count - 1) ? -1 : 1) * Vector2.right);

		_target = Mathf.Clamp01(_target / (count - 1f));
		_target = -content.sizeDelta.x * ((_target / count) * (count - 1));
	}
}
