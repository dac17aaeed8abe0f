/*
 * Flashes a horizontal plane at a given height for two seconds, then deactivates it.
 */
using UnityEngine;

public class HeightPlaneShow : MonoBehaviour {
	
	private float _time = 0;
	
	public Color color;
	
	public HEIGHT_PLANE_TYPE type;
	
	public void Awake(){
		if (!CONST.DRAW_HEIGHT_PLANE) {
			renderer.enabled = false;
		}
	}

	public void Update () {
		if (_time <= 0){
			gameObject.SetActive(false);
			return;
		}
		
		_time -= Time.deltaTime;
		// The tint factor is 0 at _time 2, holds at 1 between about 1.67 and 0.33, then falls back
		// to 0.
		renderer.material.SetColor("_TintColor", color * Mathf.Min(Mathf.Sin(0.5f * _time * Mathf.PI) * 2f, 1f));		
	}
	
	public void Show(float height){
		gameObject.SetActive(true);
		renderer.material.SetColor("_TintColor", Color.black);
		transform.position = new Vector3(0, height, 0);
		_time = 2;	
	}
}
