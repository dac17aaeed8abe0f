/*
 * In-game menu that pauses, triggers explosions and spends super bombs while showing their count.
 * UseSupedBomb grants a free explosion at location 0 level 9 in tutorial step 0 until the tutorial
 * records a super bomb as used; otherwise it spends one through DM3D_Purchase and logs a Flurry
 * event, or opens the shop when none can be spent. OnEnable shows the count label and subscribes
 * to count changes; OnDisable unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameMenu : BaseMenu
{
	[System.Serializable]
	public class LevelStartEvent : UnityEvent
	{
	}

	public PauseMenu pauseMenu;
	public ExplosionMenu explosionMenu;

	public Text superBombCount;

	public ShopMenu shopMenu;

	public void Pause()
	{
		pauseMenu.OpenWithBack(this);
	}

	public void UseSupedBomb()
	{
		if (PlayerProgressDM3D.GetCurrentLocation () == 0 && PlayerProgressDM3D.GetCurrentLevel () == 9 && Tutorial.GetNumber () == 0 && !Tutorial.UsedSuperBomb ()) {
			explosionMenu.Open ();
			explosionMenu.Explode (true);
		}
		else if (DM3D_Purchase.UseAerobomb ()) {
			explosionMenu.Open ();
			explosionMenu.Explode (true);

			string logEvent = "Use_SBomb";
			Dictionary<string, string>  parm = new Dictionary<string, string> ();
			// The level is a flat index: location 2, level 3 with a LEVEL_COUNT of 20 gives 43.
			parm.Add ("Level", (PlayerProgressDM3D.GetCurrentLocation () * CONST.LEVEL_COUNT + PlayerProgressDM3D.GetCurrentLevel ()).ToString ());
			Flurry.LogEvent(logEvent, parm, null);
		}
		else {
			shopMenu.OpenWithBack (this);
		}

		ClickButton ();
	}

	public void Explode ()
	{
		explosionMenu.Open ();
		explosionMenu.Explode (false);
	}

	public void ShowTasks ()
	{
		ClickButton ();
	}

	public void ShowTask (int index)
	{
		ClickButton ();
	}
		
	public void OnEnable ()
	{
		var bombCount = DM3D_Purchase.superBombCount;
		// Since && binds tighter than ||, the counter shows beyond location 0, from level 9 of
		// location 0, or whenever bombs are owned.
		if (PlayerProgressDM3D.GetCurrentLocation() > 0  || (PlayerProgressDM3D.GetCurrentLocation() == 0 &&  PlayerProgressDM3D.GetCurrentLevel () >= 9 || bombCount > 0)) {
			if (PlayerProgressDM3D.GetCurrentLocation () == 0 && PlayerProgressDM3D.GetCurrentLevel () == 9 && !Tutorial.UsedSuperBomb ()) {
				// The free tutorial bomb adds one to the shown count until it is used.
				bombCount++;
			}
			superBombCount.transform.parent.gameObject.SetActive(true);
			OnChangeSuperBombCount(bombCount);
		}
		else {
			superBombCount.transform.parent.gameObject.SetActive(false);
		}
		DM3D_Purchase.onChangeSuperBombCount += OnChangeSuperBombCount;
	}

	public void OnDisable ()
	{
		DM3D_Purchase.onChangeSuperBombCount -= OnChangeSuperBombCount;
	}

	private void OnChangeSuperBombCount(int value)
	{
		// Counts of 1000 and above show as "1K+".
		superBombCount.text = value < 1000 ? value.ToString() : "1K+";
	}
	
	public override void Escape ()
	{
		Pause ();
	}

}
