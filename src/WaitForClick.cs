/*
 * Shows itself with an optional callback. A click hides it and plays the click sound when there is
 * no callback or the callback returns true; otherwise it stays open.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class WaitForClick : UIBehaviour, IPointerClickHandler
{
	public SoundMusic clickSound;

	private Func<bool> _callback;

	public void Show (Func<bool> callback)
	{
		_callback = callback;
		gameObject.SetActive(true);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (_callback != null) {
			if (_callback ()) {
				_callback = null;
				gameObject.SetActive (false);
				clickSound.Play ();
			}
		} else {
			gameObject.SetActive (false);
			clickSound.Play ();
		}
	}
}
