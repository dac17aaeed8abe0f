/*
 * Creates a new GameObject carrying this component, and draws a small cyan marker at that object's
 * position in the editor.
 */
using UnityEngine;

public class HintEditorClass : MonoBehaviour {

    public static HintEditorClass Create() {

        GameObject obj = new GameObject("HintEditor");

        // AddComponent attaches the component to the new object, so the returned reference and the
        // object exist together.
        HintEditorClass hecl = obj.AddComponent<HintEditorClass>();

        return hecl;
    }

    public void OnDrawGizmos() {

        // Half-length of each axis line, so each arm spans 0.4 units and the wire sphere has
        // radius 0.1.
        float d = 0.2f;

        Gizmos.color = Color.cyan;

        Gizmos.DrawLine(transform.position - Vector3.up * d, transform.position + Vector3.up * d);
        Gizmos.DrawLine(transform.position - Vector3.right * d, transform.position + Vector3.right * d);
        Gizmos.DrawLine(transform.position - Vector3.forward * d, transform.position + Vector3.forward * d);
        Gizmos.DrawWireSphere(transform.position, d * 0.5f);
    }
}
