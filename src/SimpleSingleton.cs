/*
 * Finds the scene's T on demand and searches again whenever the cached one is null or destroyed.
 */
using UnityEngine;

public class SimpleSingleton<T> : MonoBehaviour where T : SimpleSingleton<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
				_instance = (T)FindObjectOfType(typeof(T));
			return _instance;
		}
	}
}
