/*
 * Times a fire and smoke effect on fixed time: the fire stops first, the smoke a second later, and
 * the object is destroyed four seconds after that.
 */
using UnityEngine;

public class FireClass : MonoBehaviour {
	
	public GameObject fire;
	public GameObject smoke;
	
	public float startTime;
	public float endTime;
	
	public void Start(){
		startTime = Time.fixedTime;
		// The effect lasts 3 to 7 s; e.g. 0.5 gives 5, so fire stops after 5 s, smoke after 6, and
		// the object goes after 10.
		endTime = Random.value * 4f + 3f;
	}
	
	public void Update() {
		if (!LevelGame.IsDestruction())
		{
			ParticleEmitter fireEmit = fire.GetComponent<ParticleEmitter>();
			ParticleEmitter smokeEmit = smoke.GetComponent<ParticleEmitter>();
			
			bool value = false;
			
			smokeEmit.enabled = value;
			fireEmit.enabled = value;
			enabled = value;
		}
		
		float time = Time.fixedTime - startTime;
		
		if (time > endTime + 5){
			Object.Destroy(gameObject);
		}
		
		if (time > endTime) {
			fire.particleEmitter.emit = false;
		}
		
		if (time > endTime + 1) {
			smoke.particleEmitter.emit = false;
		}
	}
}
