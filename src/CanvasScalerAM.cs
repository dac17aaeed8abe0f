/*
 * Ties the scale factor of a root screen-space canvas to screen height. It recomputes on enable
 * and every frame, in edit mode too, and leaves nested or world-space canvases alone. The setters
 * skip writes that match the last value written. Disabling restores scale 1 and 100 reference
 * pixels per unit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
[RequireComponent(typeof(Canvas))]
public class CanvasScalerAM : UIBehaviour
{
	private Canvas m_Canvas;
	private float m_PrevScaleFactor = 1;
	private float m_PrevReferencePixelsPerUnit = 100;

	protected override void OnDisable()
	{
		SetScaleFactor(1);
		SetReferencePixelsPerUnit(100);
		base.OnDisable();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		m_Canvas = GetComponent<Canvas>();
		Handle();
	}

	protected void Update ()
	{
		Handle();
	}

	protected void Handle()
	{
		if (m_Canvas == null || !m_Canvas.isRootCanvas)
		{
			return;
		}

		if (m_Canvas.renderMode == RenderMode.WorldSpace)
		{
			return;
		}

		float newScale = 1f;
		switch (Screen.height)
		{
			case 1536:
				break;
			case 640:
				newScale = 0.5f;
				break;
			case 320:
				newScale = 0.25f;
				break;
			case 768:
				newScale = 0.5f;
				break;
			default:
				// Other heights scale linearly against 1280: for example, 1080 gives 1080 / 1280 =
				// 0.84375.
				newScale = Screen.height / 1280f;
				break;
		}
		SetScaleFactor(newScale);

		SetReferencePixelsPerUnit(100);
	}

	protected void SetScaleFactor(float scaleFactor)
	{
		// The check is against the cached value, not the canvas, so an unchanged height costs no
		// canvas write per frame.
		if (scaleFactor == m_PrevScaleFactor)
			return;

		m_Canvas.scaleFactor = scaleFactor;
		m_PrevScaleFactor = scaleFactor;
	}

	protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit)
	{
		if (referencePixelsPerUnit == m_PrevReferencePixelsPerUnit)
			return;

		m_Canvas.referencePixelsPerUnit = referencePixelsPerUnit;
		m_PrevReferencePixelsPerUnit = referencePixelsPerUnit;
	}
}
