/*
 * Base for super bombs, holding an optional _Clear callback.
 */
using UnityEngine;

public class SuperBomb : MonoBehaviour {
	
	public System.Action _Clear;
	
}
