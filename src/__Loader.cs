/*
 * Sets a 60 fps target, initializes progress and ads, then loads the main scene.
 */
using UnityEngine;

public class __Loader : MonoBehaviour 
{
	public void Awake()
	{
		Application.targetFrameRate = 60;

		PlayerProgressDM3D.AddPlayerProgressDM3D();
		AdManager.Init();
	}

	public void Start () 
	{
		Application.LoadLevelAsync( "01_main_env" );
	}
}
