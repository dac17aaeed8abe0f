/*
 * Refreshes every level button with the current location's star counts each time the menu is
 * enabled. On selection it stores the level, opens the loading menu and starts loading the game
 * scene asynchronously. Back and Escape return to the location menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectMenu : BaseMenu
{
	public LevelSelectButton[] levelSelectButtons;

	public LoadingMenu loadingMenu;
	public LocationSelectMenu locationSelectMenu;

	public void SelectLevel (int index)
	{
		// Choosing the first level outside location 0 logs an analytics event whose parameters
		// give the total star count under the current location's key and NO under the others.
		if (index == 0 && PlayerProgressDM3D.GetCurrentLocation() != 0) {
			string logEvent = "End_Location";
			Dictionary<string, string> parm = new Dictionary<string, string>();
			parm.Add("Location1", PlayerProgressDM3D.GetCurrentLocation()==1 ? PlayerProgressDM3D.GetAllStars().ToString() : "NO");
			parm.Add("Location2", PlayerProgressDM3D.GetCurrentLocation()==2 ? PlayerProgressDM3D.GetAllStars().ToString() : "NO");
			parm.Add("Location3", PlayerProgressDM3D.GetCurrentLocation()==3 ? PlayerProgressDM3D.GetAllStars().ToString() : "NO");
			Flurry.LogEvent (logEvent, parm, PlayerProgressDM3D.GetCurrentLocation ().ToString ());
		}

		PlayerProgressDM3D.SetCurrentLevel(index);
		loadingMenu.OpenWithBack (this);
		Application.LoadLevelAsync("02_game");
		ClickButton ();
	}

	public void OnEnable ()
	{
		for (var i = 0; i < CONST.LEVEL_COUNT; i++) {
			levelSelectButtons[i].Setup(PlayerProgressDM3D.GetStars(PlayerProgressDM3D.GetCurrentLocation())[i]);
		}
	}

	public void Back ()
	{
		locationSelectMenu.Open ();
	}

	public override void Escape ()
	{
		Back ();
	}
}
