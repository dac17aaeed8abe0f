/*
 * Hides the renderer and child objects while the camera looks roughly along the line from the
 * object's bounds center toward the world origin.
 */
using UnityEngine;

public class StuffClass : MonoBehaviour {

	private Vector3 _pos;	
	
	public void Awake(){
		_pos = -renderer.bounds.center.normalized;
	}
	
	public void LateUpdate(){
		if (renderer != null) {
			if (Camera.main == null) return;
			Vector3 normal = Camera.main.transform.forward;
			// 0.9 is a cosine, about 26 degrees between the two directions.
			if (Vector3.Dot(_pos, normal) > 0.9f) {
				renderer.enabled = false;
				SetActiveChildren(this.gameObject, false);
			} else {
				renderer.enabled = true;
				SetActiveChildren(this.gameObject, true);
			}
		}
	}
	
	private static void SetActiveChildren(GameObject gameObject, bool value) {
		foreach (Transform transform in gameObject.transform){
			transform.gameObject.SetActive(value);
		}
	}
}
