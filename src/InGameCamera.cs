/*
 * Orbits the camera around a smoothed focus point. _position packs yaw in x, pitch in y and
 * distance in z. Static helpers change this pose or the target. Each Update first clamps the pose
 * in UpdatePosition, then SetPosition turns it into a transform and adds any shake.
 */
using UnityEngine;

public class InGameCamera : SimpleSingleton<InGameCamera>
{
	Transform currentTarget;
	Vector3 _currentTargetPosition = Vector3.zero;

	Vector3 _position = new Vector3(
		0,
		0,
		(CONST.CAMERA_DISTANCE_MIN + CONST.CAMERA_DISTANCE_MAX) * 0.5f);

	float _yMinLimit = -60;
	float _shakeTime = 0;

	public void Update()
	{
		// During an aerobomb destruction the distance grows by 2000 units per second, because
		// ZoomCamera subtracts ten times its argument; the result is clamped at
		// CAMERA_DISTANCE_MAX.
		if (LevelGame.IsDestruction() && LevelGame.IsAeroBomb())
		{
            ZoomCamera(-Time.deltaTime * 200f);
		}

        UpdatePosition();
		SetPosition();
    }

    public void UpdatePosition()
    {
		// Yaw is wrapped by at most one full turn per frame.
		if (_position.x < -360f)
		{
			_position.x += 360f;
		}

		if (_position.x > 360f)
		{
			_position.x -= 360f;
		}

		// Computes the lowest pitch, in degrees, that keeps the camera no lower than
		// CAMERA_MIN_HEIGHT. An upward look of angle a drops the camera distance·sin a below the
		// focus, so a is limited to asin(headroom / distance).
		_yMinLimit = -(Mathf.Asin(Mathf.Max(_currentTargetPosition.y - CONST.CAMERA_MIN_HEIGHT, 0) / _position.z) * 180f / Mathf.PI);
		_yMinLimit = Mathf.Max(_yMinLimit, -CONST.CAMERA_Y_MAX);
		_position.y = Mathf.Clamp(_position.y, _yMinLimit, CONST.CAMERA_Y_MAX);

		// Frame-rate independent exponential smoothing: with alpha 0.9, the focus closes 10% of
		// the gap to its goal this frame.
		float alpha = Mathf.Exp(-CONST.CAMERA_SWITCH_TARGET_SPEED * Time.deltaTime);
		if (currentTarget != null)
		{
			_currentTargetPosition = alpha * _currentTargetPosition + (1f - alpha) * currentTarget.position;
		}
		else
		{
			_currentTargetPosition = alpha * _currentTargetPosition + (1f - alpha) * new Vector3(0f, Mathf.Max(HeightPlaneClass.GetValue() * 0.5f, 0.5f), 0);
		}
		
		// Caps the distance so that it plus the focus's distance from the origin in the x–y plane
		// stays within CAMERA_DISTANCE_MAX.
		_position.z = Mathf.Min(_position.z, CONST.CAMERA_DISTANCE_MAX - Mathf.Sqrt(
			_currentTargetPosition.x * _currentTargetPosition.x + _currentTargetPosition.y * _currentTargetPosition.y));
	}

    protected void SetPosition()
    {
		transform.eulerAngles = new Vector3(_position.y, _position.x, 0f);
		transform.position = transform.rotation * new Vector3(0f, 0f, -_position.z);
		transform.position += _currentTargetPosition;

		if (_shakeTime > 0f)
		{
			_shakeTime -= Time.deltaTime;
			// Random.value lies in [0,1], so the offset leans up and to the right, and it fades as
			// the remaining shake time runs out.
			transform.position += (Random.value * transform.up + Random.value * transform.right) * _shakeTime * 0.5f;
		}
    }

    public static void SetStartPosition(CameraStartPosition cameraStartPosition)
	{
		if (Instance != null)
		{
			if (cameraStartPosition == null)
			{
				cameraStartPosition = new CameraStartPosition(0f, 0f, 5f, 0f);
			}

			// Clearing the target and setting the focus directly skips smoothing, and SetPosition
			// applies the pose at once instead of waiting for Update.
			Instance.currentTarget = null;
			Instance._position.x = cameraStartPosition.x;
			Instance._position.y = cameraStartPosition.y;
			Instance._position.z = cameraStartPosition.distance;
			Instance._currentTargetPosition = new Vector3(0, cameraStartPosition.height, 0);
			Instance.SetPosition();
		}
	}

	public static void RotateCamera(Vector2 deltaPosition)
	{
		deltaPosition.y = -deltaPosition.y;
		if (Instance != null)
		{
			// A drag across the full screen width turns the camera 360 degrees; for example, 540
			// pixels on a 1080-wide screen gives 180.
			deltaPosition *= 360f / Screen.width;
			Instance._position += (Vector3)deltaPosition;
		}
	}

	public static void ZoomCamera(float deltaDistance)
	{
		if (Instance != null)
		{
			Instance._position.z = Mathf.Clamp(
				Instance._position.z - deltaDistance * 10f, 
				CONST.CAMERA_DISTANCE_MIN, 
				CONST.CAMERA_DISTANCE_MAX);
		}
	}

	public static void SetTarget(Transform target)
	{
		if (Instance != null)
		{
			Instance.currentTarget = target;
		}
	}

	public static void Shake()
	{
		if (Instance != null)
		{
			// Max keeps a longer shake that is already running instead of shortening it; the
			// vibration below happens even when there is no instance.
			Instance._shakeTime = Mathf.Max(0.3f, Instance._shakeTime);
		}

		if (SoundMusic.isOnVibro)
		{
			Handheld.Vibrate();
		}
	}

	public static void BigShake()
	{
		if (Instance != null)
		{
			Instance._shakeTime = Mathf.Max(1f, Instance._shakeTime);
		}

		if (SoundMusic.isOnVibro)
		{
			Handheld.Vibrate();
		}
	}
}
