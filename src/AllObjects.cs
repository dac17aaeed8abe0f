/*
 * Exposes two prefab arrays, decor and zone objects, set on the component.
 */
using UnityEngine;

public class AllObjects : MonoBehaviour {

    public GameObject[] decorPrefabs;
    public GameObject[] zoneObjectPrefabs;
}
