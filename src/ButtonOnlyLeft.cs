/*
 * A Unity UI button that only changes its hover highlight for left-button pointers; enter and exit
 * events from other buttons are dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonOnlyLeft : Button {

	public override void OnPointerEnter (PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left) {
			base.OnPointerEnter (eventData);
		}
	}

	public override void OnPointerExit (PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left) {
			base.OnPointerExit (eventData);
		}
	}
}
