using UnityEngine;

public class InGameZoom: MonoBehaviour 
{
	public Camera zoomCamera;
	public Camera mainCamera;
	private Vector3 _targetPosition = Vector3.zero;
	private Vector3 _pos = Vector3.zero;
	
	public void UpdateShow(bool onBeam, BombClass bomb)
	{
		if(onBeam && !gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
			_pos = bomb.transform.position;
		}

		if(bomb != null)
		{
			_targetPosition = bomb.transform.position;
		}
	}
	
	public void Update()
	{
		float newspeed = CONST.CAMERA_SWITCH_TARGET_SPEED * Time.deltaTime;
		float lerp = Mathf.Exp(-newspeed);
		_pos = lerp * _pos + (1 - lerp) * _targetPosition;

		zoomCamera.transform.position = mainCamera.transform.position;
		zoomCamera.transform.LookAt(_pos);

		zoomCamera.fieldOfView = Mathf.Rad2Deg * Mathf.Atan(0.85f / (_pos - mainCamera.transform.position).magnitude);
	}
}
