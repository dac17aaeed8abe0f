/*
 * Holds an arrow's transform and label, and deactivates its own GameObject whenever the component
 * is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowHint : MonoBehaviour
{
	public RectTransform arrowHintTransform;
	public Text arrowHintText;

	public void OnDisable ()
	{
		gameObject.SetActive (false);
	}
}
