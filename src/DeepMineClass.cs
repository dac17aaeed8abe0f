/*
 * A mine that goes off when any collider enters its trigger, but only in a destruction level that
 * is not aero-bomb mode. When it fires, it pushes every beam's rigidbody (or, if a beam has none,
 * its children's rigidbodies) away from the mine, then removes itself, shows the particle effect
 * that Awake prepared, plays the explosion sound and increments the shared static counter. Reset
 * zeroes that counter.
 */
using UnityEngine;

public class DeepMineClass : MonoBehaviour {
	
	public Sound _sound = null;
	
	private GameObject _fx = null;
	
	public static int activatedCount = 0;
	
	private void ApplyExplosion(Rigidbody rigidbody)
	{
		if (!rigidbody){
			return;
		}
		
		Vector3 explosionPos = transform.position;
		Vector3 closest = rigidbody.ClosestPointOnBounds(explosionPos);
		
		float distance = (closest - explosionPos).magnitude;

		rigidbody.WakeUp();

		if (distance > CONST.BOMB_PARAMETERS[3].explosionRadius) {
			return;
		}
		
		float force = CONST.BOMB_PARAMETERS[3].pushForce 
				   * (CONST.BOMB_PARAMETERS[3].explosionRadius - distance)
				   / CONST.BOMB_PARAMETERS[3].explosionRadius;
		// Bounding by maxAcceleration times mass caps the resulting acceleration at
		// maxAcceleration.
		force = Mathf.Clamp(force, -CONST.maxAcceleration * rigidbody.mass, CONST.maxAcceleration * rigidbody.mass);  
		
		Vector3 vector = (closest - explosionPos).normalized * force ;	
		
		rigidbody.AddForceAtPosition(vector, closest);
	}
	
	public void OnTriggerEnter(Collider other){
		if (LevelGame.IsAeroBomb() || !LevelGame.IsDestruction()) return;
		Debug.Log(other);
		foreach (BeamClass beam in BeamClass.allBeams){
			if (beam.rigidbody != null) {
					ApplyExplosion(beam.rigidbody);
			} else {
					foreach (Transform child in beam.transform) {
						ApplyExplosion(child.rigidbody);
					}
			}
		}
		
		Debug.Log("destroy");
		// Unity delays the destroy to the end of the frame, so transform is still readable below.
		Object.Destroy(gameObject);
		
		if (_fx != null) {
			_fx.transform.position = transform.position;
			_fx.particleEmitter.enabled = true;
			InGameCamera.Shake();
		}
		
		_sound = Sound.Explode(transform.position, BOMB_TYPE.TOTAL);
		
		++activatedCount;
				
	}
	
	/// <summary>
	/// The effect starts disabled at the mine's position, and the trigger later enables it.
	/// </summary>
	public void Awake(){
			if (CONST.ENABLE_EXPLODE_FX) {
				Object.Destroy(LevelGame.CreateBombFx(BOMB_TYPE.TOTAL));
				_fx = LevelGame.CreateBombFx(BOMB_TYPE.TOTAL);
				_fx.particleEmitter.enabled = false;
				_fx.transform.position = transform.position;
			}
	}
	
	public static void Reset(){
		activatedCount = 0;
	}
}
