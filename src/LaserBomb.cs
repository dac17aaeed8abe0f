using UnityEngine;

/// <summary>
/// Runs a timed super-bomb sequence in FixedUpdate from a countdown that starts at
/// CONST.aeroBombFallTime. While the countdown is positive, LateUpdate drops the bomb onto whatever
/// a ray hits below it and spins it randomly about y. At zero it detonates at the origin: it spawns
/// emitters, destroys the listed objects and pushes every beam body outward. One second later it
/// removes all beams, spawns the after prefabs and invokes _Clear. The cam overlay fades in and
/// then out over those two seconds.
/// </summary>
public class LaserBomb : SuperBomb {
	
	public ParticleEmitter fx = null;
	
	public GUITexture cam = null;

	public GameObject[] after;
	
	public Material[] mats;
	
	public GameObject[] toDestroy;

	private float _time = CONST.aeroBombFallTime;
	
	public void Awake(){
		if (!SoundMusic.isOnSound) {
			Destroy(audio);
		}
		
			// A random index picks which single color channel is set to 1 in every material's
			// _TintColor, and the other two are set to 0.
			int center = (int)(Random.value * 3);
			foreach (Material mat in mats) {
				Color color = mat.GetColor("_TintColor");
				color.r = (center == 0)? 1f:0f;
				color.g = (center == 1)? 1f:0f;
				color.b = (center == 2)? 1f:0f;
				mat.SetColor("_TintColor", color);
			}
	}
	
	public void FixedUpdate() {
		if (_time > 0) {
			_time -= Time.fixedDeltaTime;
			if (_time <= 0) {
				animation.Stop();
				transform.position = Vector3.zero;
				transform.eulerAngles = Vector3.zero;
				
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(1f, 0.5f, 0f);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(-1f, 0.5f, 0f);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0f, 0.5f, 1f);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0f, 0.5f, -1f);

				foreach (GameObject item in toDestroy) {
					Destroy(item);
				}
				InGameCamera.Shake();
				foreach (BeamClass beam in BeamClass.allBeams){
					ApplyExplosion(beam.rigidbody);
					foreach (Transform transform in beam.transform) {
						ApplyExplosion(transform.rigidbody);
					}
				}
			}
		} else if (_time > -1f) {
			_time -= Time.fixedDeltaTime;
			// In this second, the color scales from gray*1 to gray*2 while alpha rises from 0 to
			// 1. For example, at _time -0.5 alpha is 0.5.
			Color color = Color.gray * (1f - _time);
			color.a = -_time;
			cam.color = color;
			if (_time <= -1f) {
				// Iterating from the end keeps the loop correct if Remove takes beams out of
				// allBeams.
				for (int i = BeamClass.allBeams.Count - 1; i >= 0; i--) {
					BeamClass beam = BeamClass.allBeams[i];
					beam.Remove();
				}
				foreach (GameObject item in after) {
					((GameObject)Instantiate(item)).transform.parent = transform;
				}
				InGameCamera.Shake();
				
					if (_Clear != null)
					_Clear();
			}
		} else if (_time > -2f) {
			_time -= Time.fixedDeltaTime;
			// In the last second, the color scales from gray*2 back to gray*1 and alpha falls from
			// 1 to 0.
			Color color = Color.gray * (3f + _time);
			color.a = 2f + _time;
			cam.color = color;
		}
	}
	
	private void ApplyExplosion(Rigidbody rigidbody){
		if (!rigidbody) return;
		Vector3 closest = rigidbody.ClosestPointOnBounds(Vector3.zero);
		rigidbody.WakeUp();
		// The push does not depend on distance: every body gets 500 times its mass along the
		// direction from the origin to its nearest bounds point.
		float force = 500f * rigidbody.mass;
		Vector3 vector = closest.normalized * force; 
		rigidbody.AddForceAtPosition(vector, closest);
	}
	
	public void LateUpdate(){
		if (_time > 0) {
			RaycastHit hitInfo;
			// The ray starts 10 units above the bomb, so it finds the surface even when the bomb
			// is slightly below it.
			if (Physics.Raycast(transform.position + 10 * Vector3.up, -Vector3.up, out hitInfo)) {
				Vector3 temp = transform.position;
				temp.y = hitInfo.point.y;
				transform.position = temp;
			}
			Vector3 vector = transform.eulerAngles;
			vector.y = Random.value * 360f;
			transform.eulerAngles = vector;
		}
		
	}
	
}
