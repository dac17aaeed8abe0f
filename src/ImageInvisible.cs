using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Simple invisiable Graphic implementaion.
/// </summary>
public class ImageInvisible : Graphic
{
	protected override void OnFillVBO (List<UIVertex> vbo) {}
}
