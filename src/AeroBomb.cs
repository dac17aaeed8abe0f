/*
 * Drives a bomb that falls along a randomly tilted axis onto the origin, explodes there to push
 * beam rigidbodies outward, then fades the cam overlay in and out. The countdown _time drives
 * three phases: falling while above zero, a one-second fade-in during which beams are removed and
 * the after objects spawned, then a one-second fade-out.
 */
using UnityEngine;

public class AeroBomb : SuperBomb
{
	public ParticleEmitter fx;
	public GUITexture cam;

	public GameObject[] after;
	public GameObject[] toDestroy;

	private float _time = CONST.aeroBombFallTime;
	
	public void Awake ()
	{
		// Tilts up to 10 degrees either way on x and z.
		transform.eulerAngles = new Vector3(Random.value * 20 - 10, 0, Random.value * 20 - 10);
		// Starts 10 units up the tilted axis per second of fall, e.g. a 2-second fall starts 20
		// units away.
		transform.position = transform.up * _time * 10;
		if (!SoundMusic.isOnSound)
		{
			Destroy(audio);
		}
	}

	public void FixedUpdate ()
	{
		if (_time > 0)
		{
			_time -= Time.fixedDeltaTime;
			if (_time <= 0)
			{
				// Snaps to the origin so the blast centre matches ApplyExplosion.
				transform.position = Vector3.zero;
				transform.eulerAngles = Vector3.zero;

				((ParticleEmitter) Instantiate(fx)).transform.position = new Vector3(1, 0.5f, 0);
				((ParticleEmitter) Instantiate(fx)).transform.position = new Vector3(-1, 0.5f, 0);
				((ParticleEmitter) Instantiate(fx)).transform.position = new Vector3(0, 0.5f, 1);
				((ParticleEmitter) Instantiate(fx)).transform.position = new Vector3(0, 0.5f, -1);

				if (renderer != null)
				{
					renderer.enabled = false;
				}

                foreach (GameObject obj in toDestroy)
                {
                    Destroy(obj);
                }

				InGameCamera.BigShake();
				foreach (BeamClass beam in BeamClass.allBeams)
				{
					ApplyExplosion(beam.rigidbody);
					foreach (Transform sub in beam.transform)
					{
						ApplyExplosion(sub.rigidbody);
					}
				}
			}
			else
			{
				rigidbody.MovePosition(transform.up * _time * 10);
			}
		}
		else if (_time > -1)
		{
			_time -= Time.fixedDeltaTime;
			// As _time goes from 0 to -1, alpha rises from 0 to 1 and the gray factor from 1 to 2.
			Color c = Color.gray * (1 - _time);
			c.a = -_time;
			cam.color = c;
			if (_time <= -1)
			{
				for (int i = BeamClass.allBeams.Count - 1; i >= 0; i--)
				{
					BeamClass beam = BeamClass.allBeams[i];
					beam.Remove();
				}

                foreach (GameObject obj in after)
                {
                    ((GameObject) Instantiate(obj)).transform.parent = transform;
                }
                InGameCamera.Shake();

				if (_Clear != null)
				{
					_Clear();
				}
			}
		}
		else if (_time > -2)
		{
			_time -= Time.fixedDeltaTime;
            // As _time goes from -1 to -2, alpha falls back from 1 to 0.
            Color c = Color.gray * (3 + _time);
			c.a = 2 + _time;
			cam.color = c;
		}
	}

	private void ApplyExplosion (Rigidbody rigidbody)
	{
		if (rigidbody == null)
			return;

		// Pushes outward from the origin with force scaled by mass, e.g. a bounds point at (3,0,4)
		// gets direction (0.6,0,0.8); a point at the origin gets no force.
		Vector3 position = rigidbody.ClosestPointOnBounds(Vector3.zero);
		rigidbody.WakeUp();
		float power = 500 * rigidbody.mass;
		Vector3 impuls = position.normalized * power;
		rigidbody.AddForceAtPosition(impuls, position);
	}
}
