/*
 * A bomb-type button whose icon is shown only while BombClass reports a positive count for its
 * type, and whose icon can glide back to its rest position after a drag. OnEnable writes the
 * current count into the label and then subscribes to BombClass.setCountCallBack, and OnDisable
 * removes that subscription. ReturnBomb records the icon's offset and sets _returnTime to 1;
 * Update lowers it over CONST.BOMB_BACK_TIME seconds, and ResetIcon snaps the icon home once it
 * runs out. Left presses invoke onSelect.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class BombButton : ButtonOnlyLeft
{
	[SerializeField] private Image icon;
	[SerializeField] private Text count;
	public Image highlight;

	public BOMB_TYPE bombType = BOMB_TYPE.NONE;

	[Serializable]
	public class BombSelectEvent : UnityEvent<BaseEventData> { }

	[FormerlySerializedAs("onSelect")]
	[SerializeField]
	private BombSelectEvent m_OnSelect = new BombSelectEvent();

	private RectTransform _iconRectTransform;

	private Vector2 _startPosition = Vector2.zero;

	/// <summary>
	/// Runs from 1 down to 0 while the icon returns; 0 or less means no animation is running.
	/// </summary>
	private float _returnTime = 0f;

	public RectTransform iconRectTransform
	{
		get
		{
			if (_iconRectTransform == null) {
				_iconRectTransform = icon.GetComponent<RectTransform> ();
			}
			return _iconRectTransform;
		}
	}

	public void ReturnBomb ()
	{
		_startPosition = iconRectTransform.anchoredPosition;
		_returnTime = 1f;
	}

	public void Update ()
	{
		if (_returnTime > 0f) {
			_returnTime -= Time.deltaTime / CONST.BOMB_BACK_TIME;
			if (_returnTime < 0f) {
				ResetIcon ();
			}
			else {
				// The offset scales by the cube of the remaining time, so at 0.5 the icon sits at
				// 0.125 of its start offset, slowing as it nears home.
				iconRectTransform.anchoredPosition = _startPosition * _returnTime * _returnTime * _returnTime;
			}
		}
	}

	private void OnChangeCount (BOMB_TYPE bombType, int count)
	{
		// The callback is raised for every bomb type, so only the matching type touches this
		// button.
		if (this.bombType == bombType) {
			this.count.text = count.ToString ();
			// The assignment sets interactable and passes the same flag on, so a count of 0 both
			// disables the button and hides the icon.
			SetIconVisible ((interactable = count > 0));
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		OnChangeCount (bombType, BombClass.GetCount (bombType));
		BombClass.setCountCallBack += OnChangeCount;
		ResetIcon ();
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		BombClass.setCountCallBack -= OnChangeCount;
		// Update stops running once disabled, so an icon caught mid-return is snapped home here
		// rather than left partway.
		if (_returnTime > 0f) {
			ResetIcon ();
		}
	}

	public void ResetIcon ()
	{
		_returnTime = 0f;
		iconRectTransform.anchoredPosition = Vector2.zero;
		SetIconVisible (BombClass.GetCount (bombType) > 0);
	}

	public void SetIconVisible (bool value)
	{
		icon.enabled = value;
	}

	public BombSelectEvent onSelect
	{
		get { return m_OnSelect; }
		set { m_OnSelect = value; }
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		base.OnPointerDown (eventData);

		if (eventData.button == PointerEventData.InputButton.Left) {
			m_OnSelect.Invoke (eventData);
		}
	}
}
