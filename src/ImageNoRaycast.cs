using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ignore all the raycast
/// </summary>
public class ImageNoRaycast : Image
{
	public override bool Raycast (Vector2 sp, Camera eventCamera)
	{
		return false;
	}
}
