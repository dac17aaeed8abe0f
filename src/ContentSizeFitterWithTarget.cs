/*
 * Sizes a different RectTransform, targetRectTransform, to this object's preferred layout size as
 * a layout self controller. SetLayoutHorizontal clears the tracker before handling axis 0 and
 * SetLayoutVertical then adds axis 1, so the layout system's horizontal-then-vertical order leaves
 * both target sizes driven. Enabling or resizing marks this rect for rebuild; disabling releases
 * the target's driven properties.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class ContentSizeFitterWithTarget : UIBehaviour, ILayoutSelfController
{
	public RectTransform targetRectTransform;

	[System.NonSerialized] private RectTransform m_Rect;

	private DrivenRectTransformTracker m_Tracker;

	private RectTransform rectTransform
	{
		get
		{
			if (m_Rect == null)
				m_Rect = GetComponent<RectTransform>();
			return m_Rect;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		SetDirty();
	}

	protected override void OnDisable()
	{
		m_Tracker.Clear();
		LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		base.OnDisable();
	}

	protected override void OnRectTransformDimensionsChange()
	{
		SetDirty();
	}

	private void HandleSelfFittingAlongAxis(int axis)
	{
		// Without a target nothing is sized and the tracker stays cleared.
		if (targetRectTransform == null) {
			return;
		}

		// Registering the size delta as driven locks it in the Inspector while this component
		// controls it.
		m_Tracker.Add(this, targetRectTransform,
			axis == 0 ? DrivenTransformProperties.SizeDeltaX : DrivenTransformProperties.SizeDeltaY);

		targetRectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis,
			LayoutUtility.GetPreferredSize(rectTransform, axis));
	}

	public virtual void SetLayoutHorizontal()
	{
		m_Tracker.Clear();
		HandleSelfFittingAlongAxis(0);
	}

	public virtual void SetLayoutVertical()
	{
		HandleSelfFittingAlongAxis(1);
	}

	protected void SetDirty()
	{
		if (!IsActive())
			return;

		LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
	}
}
