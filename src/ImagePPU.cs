/*
 * Replaces the vertex generation of a UI Image so that sliced sprites draw their borders at a
 * scale set per image. OnFillVBO hands non-sliced images, and any image without a sprite, to the
 * base Image. Sliced ones go to GenerateSlicedSpritePPU, which falls back to GenerateSimpleSprite
 * when the sprite has no border. Otherwise the sprite border is scaled, shrunk to fit the rect by
 * GetAdjustedBorders, and split into a 3×3 grid whose quads AddQuad appends. The two static
 * scratch arrays are shared by every instance and overwritten on each build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

public class ImagePPU : Image
{
	/// <summary>
	/// Holds the grid line positions used by the slicing: entry 0 is the near outer edge, entries 1
	/// and 2 are the inner border edges, and entry 3 is the far outer edge.
	/// </summary>
	static readonly Vector2[] s_UVScratch = new Vector2[4];
	static readonly Vector2[] s_VertScratch = new Vector2[4];

	/// <summary>
	/// Acts as a divisor on the sprite border before pixelsPerUnit is applied; the default 0.5
	/// doubles the border, so a 10-pixel border becomes 20.
	/// </summary>
	[SerializeField]
	public float m_PixelsPerUnitMul = 0.5f;

	protected override void OnFillVBO(List<UIVertex> vbo)
	{
		if (overrideSprite == null)
		{
			base.OnFillVBO(vbo);
			return;
		}

		if (type != Type.Sliced)
			base.OnFillVBO(vbo);
		else GenerateSlicedSpritePPU(vbo);
	}

	/// <summary>
	/// When the two opposite borders on an axis together exceed the rect on that axis, both are
	/// scaled down by the same ratio. For example, left and right borders of 20 each in a 30-wide
	/// rect give a ratio of 0.75, so both become 15. A zero sum is skipped so there is no division
	/// by it.
	/// </summary>
	private Vector4 GetAdjustedBorders(Vector4 border, Rect rect)
	{
		for (int axis = 0; axis <= 1; axis++)
		{
			float combinedBorders = border[axis] + border[axis + 2];
			if (rect.size[axis] < combinedBorders && combinedBorders != 0)
			{
				float borderScaleRatio = rect.size[axis] / combinedBorders;
				border[axis] *= borderScaleRatio;
				border[axis + 2] *= borderScaleRatio;
			}
		}
		return border;
	}

	/// <summary>
	/// Returns the drawn quad as (xMin, yMin, xMax, yMax) in local space. Padding is first turned
	/// into fractions of the sprite size, then mapped onto the pixel-adjusted rect, which can be
	/// narrowed to the sprite's aspect and shifted by the pivot.
	/// </summary>
	private Vector4 GetDrawingDimensions(bool shouldPreserveAspect)
	{
		var padding = overrideSprite == null ? Vector4.zero : DataUtility.GetPadding(overrideSprite);
		var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);

		Rect r = GetPixelAdjustedRect();
		int spriteW = Mathf.RoundToInt(size.x);
		int spriteH = Mathf.RoundToInt(size.y);

		var v = new Vector4(
			padding.x / spriteW,
			padding.y / spriteH,
			(spriteW - padding.z) / spriteW,
			(spriteH - padding.w) / spriteH);

		if (shouldPreserveAspect && size.sqrMagnitude > 0.0f)
		{
			var spriteRatio = size.x / size.y;
			var rectRatio = r.width / r.height;

			// A sprite wider than the rect keeps the rect width and loses height, and the leftover
			// height is shared out by pivot.y, so a pivot of 0.5 centres it.
			if (spriteRatio > rectRatio)
			{
				var oldHeight = r.height;
				r.height = r.width * (1.0f / spriteRatio);
				r.y += (oldHeight - r.height) * rectTransform.pivot.y;
			}
			else
			{
				var oldWidth = r.width;
				r.width = r.height * spriteRatio;
				r.x += (oldWidth - r.width) * rectTransform.pivot.x;
			}
		}

		v = new Vector4(
			r.x + r.width * v.x,
			r.y + r.height * v.y,
			r.x + r.width * v.z,
			r.y + r.height * v.w
		);

		return v;
	}

	/// <summary>
	/// Emits one quad in the order bottom-left, top-left, top-right, bottom-right, which is the
	/// same winding AddQuad uses.
	/// </summary>
	private void GenerateSimpleSprite(List<UIVertex> vbo, bool preserveAspect)
	{
		var v = UIVertex.simpleVert;
		v.color = color;

		Vector4 outer = GetDrawingDimensions(preserveAspect);
		Vector4 uv = (overrideSprite != null) ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;

		v.position = new Vector3(outer.x, outer.y);
		v.uv0 = new Vector2(uv.x, uv.y);
		vbo.Add(v);

		v.position = new Vector3(outer.x, outer.w);
		v.uv0 = new Vector2(uv.x, uv.w);
		vbo.Add(v);

		v.position = new Vector3(outer.z, outer.w);
		v.uv0 = new Vector2(uv.z, uv.w);
		vbo.Add(v);

		v.position = new Vector3(outer.z, outer.y);
		v.uv0 = new Vector2(uv.z, uv.y);
		vbo.Add(v);
	}

	public float pixelsPerUnitMul
	{
		get
		{
			return m_PixelsPerUnitMul;
		}
		set
		{
			// The vertices are marked dirty only when the value actually changes, so repeated
			// equal assignments cause no rebuild.
			if (value != m_PixelsPerUnitMul)
			{
				m_PixelsPerUnitMul = value;
				SetVerticesDirty();
			}
		}
	}

	private void GenerateSlicedSpritePPU(List<UIVertex> vbo)
	{
		if (!hasBorder)
		{
			GenerateSimpleSprite(vbo, false);
			return;
		}

		Vector4 outer, inner, padding, border;

		if (overrideSprite != null)
		{
			outer = DataUtility.GetOuterUV(overrideSprite);
			inner = DataUtility.GetInnerUV(overrideSprite);
			padding = DataUtility.GetPadding(overrideSprite);
			border = overrideSprite.border / (pixelsPerUnitMul);
		}
		else
		{
			outer = Vector4.zero;
			inner = Vector4.zero;
			padding = Vector4.zero;
			border = Vector4.zero;
		}


		Rect rect = GetPixelAdjustedRect();
		// Border pixels are divided by both pixelsPerUnitMul and pixelsPerUnit before being fitted
		// to the rect; padding, by contrast, is used unscaled.
		border = GetAdjustedBorders(border / pixelsPerUnit, rect);

		s_VertScratch[0] = new Vector2(padding.x, padding.y);
		s_VertScratch[3] = new Vector2(rect.width - padding.z, rect.height - padding.w);

		s_VertScratch[1].x = border.x;
		s_VertScratch[1].y = border.y;

		s_VertScratch[2].x = rect.width - border.z;
		s_VertScratch[2].y = rect.height - border.w;

		// Up to here the grid values are relative to the rect's corner; this loop moves them to
		// the rect's local position.
		for (int i = 0; i < 4; ++i)
		{
			s_VertScratch[i].x += rect.x;
			s_VertScratch[i].y += rect.y;
		}

		s_UVScratch[0] = new Vector2(outer.x, outer.y);
		s_UVScratch[1] = new Vector2(inner.x, inner.y);
		s_UVScratch[2] = new Vector2(inner.z, inner.w);
		s_UVScratch[3] = new Vector2(outer.z, outer.w);

		var uiv = UIVertex.simpleVert;
		uiv.color = color;

		// j picks the column and k the row, so the nine quads run column by column, 36 vertices in
		// all.
		for (int j = 0; j < 3; ++j)
		{
			int x2 = j + 1;

			for (int k = 0; k < 3; ++k)
			{
				int y2 = k + 1;

				AddQuad(vbo, uiv,
					new Vector2(s_VertScratch[j].x, s_VertScratch[k].y),
					new Vector2(s_VertScratch[x2].x, s_VertScratch[y2].y),
					new Vector2(s_UVScratch[j].x, s_UVScratch[k].y),
					new Vector2(s_UVScratch[x2].x, s_UVScratch[y2].y));
			}
		}
	}

	private void AddQuad(List<UIVertex> vbo, UIVertex v, Vector2 posMin, Vector2 posMax, Vector2 uvMin, Vector2 uvMax)
	{
		v.position = new Vector3(posMin.x, posMin.y, 0);
		v.uv0 = new Vector2(uvMin.x, uvMin.y);
		vbo.Add(v);

		v.position = new Vector3(posMin.x, posMax.y, 0);
		v.uv0 = new Vector2(uvMin.x, uvMax.y);
		vbo.Add(v);

		v.position = new Vector3(posMax.x, posMax.y, 0);
		v.uv0 = new Vector2(uvMax.x, uvMax.y);
		vbo.Add(v);

		v.position = new Vector3(posMax.x, posMin.y, 0);
		v.uv0 = new Vector2(uvMax.x, uvMin.y);
		vbo.Add(v);
	}
}
