using UnityEngine;

/// <summary>
/// Makes an object and its whole hierarchy semi-transparent while its pivot lies nearer than
/// CAMERA_CLIP_DISTANCE along the main camera's view direction, and restores it otherwise. Start
/// records every material's original shader in traversal order. Later restores walk the same order,
/// using _materialIndex to look each shader up.
/// </summary>
public class StuffPivotClass : MonoBehaviour {
	
	private Vector3 _pos;

	private System.Collections.Generic.List<Shader> _shaderStack;
	bool _new;
	int _materialIndex = 0;
	
	bool _was = true;
	
	public void Awake(){
	}
	
	public void Start() {
		if (renderer) {
			// The pivot is fixed at Start and does not follow later movement.
			_pos = renderer.bounds.center;
		} else {
			_pos = transform.position;
		}
		_materialIndex = 0;
		_new = true;
		// _new is true only during this call, so shaders are recorded exactly once.
		if (_new) _shaderStack = new System.Collections.Generic.List<Shader>() ;
		SetTransparent(transform, false);
		_new = false;
	}
	
	public void LateUpdate(){
		if (Camera.main == null) return;
		
		Vector3 normal = Camera.main.transform.forward;
		_materialIndex = 0;
		// Points behind the camera give a negative dot product, so they also count as close.
		SetTransparent(transform, (Vector3.Dot(_pos - Camera.main.transform.position, normal) < CONST.CAMERA_CLIP_DISTANCE));
	}
	
	private void SetTransparent(Transform t, bool value, bool force = false) {
		// The state check applies only at the root. Children are forced so the whole hierarchy
		// follows. _was starts true, so Start's false call is not skipped.
		if (_was == value && !force) return;
		_was = value;
		
		if (t.renderer) {
			Material[] mats = t.renderer.materials;
			foreach (Material mat in mats) {
				if (_new) _shaderStack.Add(mat.shader); 
				if (value) {
					// Transparent materials use Transparent/Diffuse with alpha 0.25.
					mat.shader = Shader.Find("Transparent/Diffuse");
					Color color = mat.color;
					color.a = 0.25f;
					mat.color = color;
				} else { 
					mat.shader = _shaderStack[_materialIndex];
					if (mat.HasProperty("_Color")) {
						Color color = mat.color;
						color.a = 1f;
						mat.color = color;
					}
				}
				++_materialIndex;
			}
			// The edited array is assigned back so the renderer uses the changed materials.
			t.renderer.materials = mats;
		}
		
		foreach (Transform child in t) {
			SetTransparent(child, value, true);
		} 
	}
	
}
