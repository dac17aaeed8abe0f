/*
 * Keeps prefab references on a scene object and offers static factories that instantiate them. The
 * static reference is set in Awake, cleared in OnDestroy, and looked up in the scene if it is
 * unset when a factory runs.
 */
using UnityEngine;

public class Prefabs : MonoBehaviour
{
    static Prefabs _prefabs;

    public GameObject woodFirePrefab;
    public GameObject burnPrefab;
    
    public void Awake()
    {
        _prefabs = this;
    }

    public void OnDestroy() {
        _prefabs = null;
    }

    public static GameObject CreateFire() {
        if (!_prefabs) _prefabs = FindObjectOfType(typeof(Prefabs)) as Prefabs;
        if (!_prefabs.woodFirePrefab) return null;
        GameObject fire = Instantiate(_prefabs.woodFirePrefab) as GameObject;
        return fire;
    }

	public static GameObject CreateBurn() {
		if (!_prefabs) _prefabs = FindObjectOfType(typeof(Prefabs)) as Prefabs;
        GameObject burn = Instantiate(_prefabs.burnPrefab) as GameObject;
        return burn;
    }
}
