/*
 * Runs a timed sequence in FixedUpdate as _time counts down: upward gravity and a pull on beams
 * toward the origin, then a strong pull with effects, a fade of the cam overlay to opaque, removal
 * of every beam and the _Clear callback, then a fade back.
 */
using UnityEngine;

public class UFOBomb : SuperBomb {
	
	public ParticleEmitter fx = null;
	
	public GUITexture cam = null;
	
	public GameObject[] after;
	
	public Material[] mats;
	
	public GameObject[] toDestroy;
	
	private bool _wasUp = false;
	
	private float _time = CONST.aeroBombFallTime;
	
	public void Awake(){
		if (!SoundMusic.isOnSound) {
			Destroy(audio);
		}
		
			// One channel picked at random is set to 1 and the others to 0 in every material,
			// keeping alpha.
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
			
			// _wasUp keeps this step to a single run, at 1.5 s left.
			if (_time <= 1.5f && !_wasUp) {
				_wasUp = true;
				Physics.gravity = 0.8f * Vector3.up;
					foreach (BeamClass beam in BeamClass.allBeams) {
						ApplyExplosion(beam.rigidbody, -50f);
						foreach (Transform transform in beam.transform) {
							ApplyExplosion(transform.rigidbody, -50f);
						}
					}
			}
			if (_time <= 0) {
				Physics.gravity = -9.81f * Vector3.up;
				animation.Stop();
				transform.position = Vector3.zero;
				transform.eulerAngles = Vector3.zero;
				
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(1, 0.5f, 0);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(-1, 0.5f, 0);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0, 0.5f, 1);
					((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0, 0.5f, -1);
				
				foreach (GameObject item in toDestroy) {
					Destroy(item);
				}
				InGameCamera.Shake();
				foreach (BeamClass beam in BeamClass.allBeams){
					ApplyExplosion(beam.rigidbody, -500f);
					foreach (Transform transform in beam.transform) {
						ApplyExplosion(transform.rigidbody, -500f);
					}
				}
			}
		} else if (_time > -1f) {
			_time -= Time.fixedDeltaTime;
			// _time runs from 0 to -1 here, so alpha climbs from 0 to 1; at -0.5 the color is gray
			// times 1.5 at alpha 0.5.
			Color color = Color.gray * (1f - _time);
			color.a = -_time;
			cam.color = color;
			if (_time <= -1f) {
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
			// From -1 to -2 alpha falls from 1 to 0 and the gray factor from 2 to 1; past -2
			// nothing runs.
			Color color = Color.gray * (3f + _time);
			color.a = 2f + _time;
			cam.color = color;
		}
	}
	
	private void ApplyExplosion(Rigidbody rigidbody, float value){
		if (rigidbody == null) return;
		Vector3 closest = rigidbody.ClosestPointOnBounds(Vector3.zero);
		rigidbody.WakeUp();
		// Scaling by mass gives every body the same acceleration; a negative value points from the
		// closest bounds point toward the origin, a pull.
		float force = value * rigidbody.mass;
		Vector3 vector = closest.normalized * force; 
		rigidbody.AddForceAtPosition(vector, closest);
	}
}
