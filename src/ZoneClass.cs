/*
 * Red and green trigger zones tally into the shared static activatedCount: each zone counts itself
 * in Start, so Reset must run first, and counts one activation on trigger entry during destruction
 * when no aero bomb is active. Red ends the level and paints things red; green activates the
 * listed objects and fades the zone out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcivatedStruct{
	public int greenCount;
	public int redCount;
	
	public int greenActivatedCount;
	public int redActivatedCount;
	
	public AcivatedStruct(){
		greenCount = 0;
		redCount = 0;
		greenActivatedCount = 0;
		redActivatedCount = 0;
	}
	
	/// <summary>
	/// Reports the red total and green as activated over total, e.g. "AcivatedStruct: red = 1,
	/// green = 2/3."
	/// </summary>
	public override string ToString(){
		string result = "AcivatedStruct:";
		result += " red = "+(redCount).ToString();
		result += ", green = "+(greenActivatedCount).ToString()+"/"+(greenCount).ToString()+".";
		return result;
	}
}

public class ZoneClass : MonoBehaviour {
	
	private static LevelGame _level = null;
	
	public ZONE_TYPE type;
	
	public static AcivatedStruct activatedCount = null;
	
	public List<GameObject> objectsToDestroy = new List<GameObject>();
	
	[HideInInspector]
	public Renderer circleRenderer = null;
	
	private float _fadeOutTime = 0;
	
	public static void Reset(){
		activatedCount = new AcivatedStruct();
	}

	public void Awake(){
		// Shared static field, rewritten by every zone's Awake.
		_level = (LevelGame)FindObjectOfType(typeof(LevelGame));
	}
	
	public void Start(){
		switch (type){
		case ZONE_TYPE.RED:
			activatedCount.redCount += 1;
			break;
		case ZONE_TYPE.GREEN:
			activatedCount.greenCount += 1;
			break;
		}
	}

	public void OnTriggerEnter (Collider other) {
		if (LevelGame.IsAeroBomb() || !LevelGame.IsDestruction()) return;
		
		switch (type)
		{
		case ZONE_TYPE.RED:
			activatedCount.redActivatedCount += 1;
			_level.EndLevel(true, other.transform);
			// With no renderer on the entering collider, its parent must carry one.
			if (other.renderer) {
				other.renderer.material.color = Color.red;
			}else{
				other.transform.parent.renderer.material.color = Color.red;
			}
			
			SetZoneObjectsRedColor();
			break;
		case ZONE_TYPE.GREEN:
			activatedCount.greenActivatedCount += 1;
			_fadeOutTime = 1f;
			foreach (GameObject item in objectsToDestroy) {
				EventClass eventInstance = item.GetComponent<EventClass>();
				if (eventInstance != null) {
					eventInstance.Activate();
				}
				if (SoundMusic.isOnSound && item.audio != null) {
					item.audio.Play();
				}
			}
			break;
		}
		// Type NONE matches no case, so later entries do nothing.
		type = ZONE_TYPE.NONE;
	}
	
	private void SetZoneObjectsRedColor() {
		foreach (var item in objectsToDestroy) {
			// The materials array read here is a copy, so it is written back after recoloring.
			Material[] materials = item.renderer.materials;
			foreach (Material material in materials) {
				material.color = Color.red;
			}
			item.renderer.materials = materials;
		}
	}
	
	public static AcivatedStruct GetActivatedCount()
	{
		return activatedCount;
	}
	
	public void Update() {
		if (_fadeOutTime > 0) {
			_fadeOutTime -= Time.deltaTime;
			if (_fadeOutTime <= 0) {
				Destroy(gameObject);
			} else {
				Color color = circleRenderer.material.color;
				// Alpha is half the remaining time, e.g. 0.5 s left gives 0.25.
				color.a = 0.5f * _fadeOutTime;
				circleRenderer.material.color = color;
			}
		}
	}
	
}
