/*
 * Replaces hit testing: every pointer raycast reports bombControl's GameObject as hit, whatever
 * the pointer position, so it receives pointer events through this raycaster.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Canvas))]
public class RaycasterAM : BaseRaycaster
{
	public BombControl bombControl;

	public override Camera eventCamera
	{
		get
		{
			return null;
		}
	}

	public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
	{
		RaycastResult result = new RaycastResult();
		result.gameObject = bombControl.gameObject;
		result.module = this;
		result.index = resultAppendList.Count;
		resultAppendList.Add(result);
	}
}
