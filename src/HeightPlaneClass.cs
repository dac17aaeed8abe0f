using UnityEngine;

/// <summary>
/// Each frame, this moves a plane just above the highest point of all beams: the top of each beam's
/// collider bounds (or its children's), plus the top vertex of any start or end strut mesh. It
/// publishes that height through GetValue and then chooses the plane's placement and material from
/// LevelGame.heightParameter, showCondition and the level mode.
/// </summary>
public class HeightPlaneClass : MonoBehaviour {
	
	private LevelGame level;
	
	public Material[] heightMaterials = null;
	
	private static float _value = 0;
	
	public static bool showCondition = false;
	
	public void Awake(){
		level = (LevelGame)FindObjectOfType(typeof(LevelGame));
		if (!CONST.DRAW_HEIGHT_PLANE) {
			renderer.enabled = false;
		}
	}

	public static float GetValue(){
		return _value;
	}
	
	public static float GetMaxMeshY(Transform transform){
		// Starting at 0 means the result is never negative. A transform without a MeshFilter
		// returns 0.
		float maxY = 0;
		MeshFilter mf = transform.GetComponent<MeshFilter>();
		if (!mf) return 0;
		foreach (Vector3 vertex in mf.sharedMesh.vertices) {
		    Matrix4x4 matrix = transform.localToWorldMatrix;
 			
			// Vertices are converted to world space, so rotation and scale affect the result.
			maxY=Mathf.Max(maxY, matrix.MultiplyPoint(vertex).y);
	   	}
		
		return maxY;	
	}	
	
	private void SetHeightPosition() {
		float value = 0;
		foreach(BeamClass beam in BeamClass.allBeams){
			if (beam == null)continue;
			if (beam.collider != null) {
				value = Mathf.Max(value, beam.collider.bounds.max.y);
			}
			else {
				foreach (Transform child in beam.transform) {
					if (child.collider != null) {
						value = Mathf.Max(value, child.collider.bounds.max.y);
					}
				}
			}
			if (beam.startStrut)
				value = Mathf.Max(value, HeightPlaneClass.GetMaxMeshY(beam.startStrut.transform));		
			if (beam.endStrut)
			value = Mathf.Max(value, HeightPlaneClass.GetMaxMeshY(beam.endStrut.transform));					
		} 
		
		_value = value;
		
		// The small 0.01 lift keeps the plane from sitting exactly on the top surface.
		transform.position = new Vector3(0, _value + 0.01f, 0);
	}
	
	public void Update() {
		
		SetHeightPosition();
		
		if (showCondition && level.heightParameter > 0f) {
			renderer.material = heightMaterials[1];
			Vector3 pos = transform.position;
			pos.y = level.heightParameter;
			transform.position = pos;
		} else if (!LevelGame.IsDestruction() || LevelGame.IsAeroBomb()) {
			Vector3 pos = transform.position;
			pos.y = -1;
			transform.position = pos;
		} else {
			int materialIndex = 0;
			// For example, with heightParameter 3, a measured height of 2.5 gives index 1 and 3.2
			// gives index 0. A non-positive heightParameter always gives index 1.
			if (level.heightParameter <= 0f  || _value < level.heightParameter) {
				materialIndex = 1;
			}
			renderer.material = heightMaterials[materialIndex];
		}

		
	}
	
}
