/*
 * Places this object below its parent's box collider, scaled to the collider's footprint, then
 * spins it slowly.
 */
using UnityEngine;

public class LookAtRotate : MonoBehaviour {

    public void Start()
    {
        Vector3 size = ((BoxCollider)transform.parent.collider).size;
        Vector3 pos = transform.localPosition;
        pos.y = -size.y * 0.5f;
        transform.localPosition = pos;
        size.y = 0;
        transform.localScale = Vector3.one * size.magnitude * 0.3f;
    }

    public void LateUpdate()
    {
        if (Camera.main)
        {
            Vector3 angle = transform.localEulerAngles;
            // Negative time wrapped into 0..1 gives one full reverse turn every 10 seconds.
            angle.y = Mathf.Repeat(-Time.time * 0.1f, 1) * 360;
            transform.localEulerAngles = angle;
        }
    }

}
