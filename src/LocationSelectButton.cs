/*
 * Location button that shows star progress when unlocked or lock progress when locked, and scales
 * and dims itself and its point by the scroll position's distance from target.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationSelectButton : MonoBehaviour
{
	public Text starProgress;
	public Text lockProgress;
	public Button button;
	public Image point;
	public float target = 1f;

	public void Setup (bool locked, int starProgress, int lockProgress, int lockProgressTotal)
	{
		this.starProgress.transform.parent.gameObject.SetActive (!locked);
		this.starProgress.text = starProgress.ToString() + "/" + (3 * CONST.LEVEL_COUNT);
		this.lockProgress.transform.parent.gameObject.SetActive (locked);
		this.lockProgress.text = lockProgress.ToString() + "/" + lockProgressTotal.ToString();
		button.interactable = !locked;
	}

	public void OnScroll (Vector2 pos)
	{
		// Scale drops by 0.2 per button width of distance, floored at 0.8: half a width away gives
		// 0.9, which also sets the point's grey level.
		var scale = Mathf.Max (1f - Mathf.Abs (pos.x - target) / CONST.LOCATION_SELECT_BUTTON_WIDTH * 0.2f, 0.8f);
		var pointTransform = point.transform;
		var scaleVector = new Vector3 (scale, scale, 1f);
		transform.localScale = scaleVector;
		pointTransform.localScale = scaleVector;
		point.color = new Color (scale, scale, scale, 1f);
	}
}
