/*
 * Lists the game's locations and lets the player pick one. The first tap on a location scrolls to
 * it, and a second tap on the location already centered stores it and opens level selection. On
 * enable it unlocks any location that is due and refreshes each button. Buying the all-levels item
 * unlocks locations 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationSelectMenu : BaseShopMenu
{
	public MainMenu mainMenu;
	public LevelSelectMenu levelSelectMenu;
	public LocationSelectButton[] locationSelectButtons;
	public ScrollRectAM scroll;

	public Text[] cantWaitText;

	public void SelectLocation(int index)
	{
		// A tap on any location other than the one the scroll reports as current only scrolls to
		// it.
		if(index != scroll.currentLocation)
		{
			scroll.ScrollTo(index);
		}
		else
		{
			PlayerProgressDM3D.SetCurrentLocation(index);
			levelSelectMenu.Open();
		}
	}

	public void OnEnable()
	{
		for(int i=0;i<CONST.LOCATION_COUNT;i++)
		{
			if(PlayerProgressDM3D.MustLocationUnlock(i))
			{
				Debug.LogError("Unlock animation");
				PlayerProgressDM3D.UnlockLocation(i);
			}
			// The first argument is false for location 0 whatever its stored unlock state, and
			// index i also picks that location's price.
			locationSelectButtons[i].Setup(i>0&&!PlayerProgressDM3D.IsLocationUnlock(i),PlayerProgressDM3D.GetLocationStars(i),PlayerProgressDM3D.GetAllStars(),CONST.locationPrice[i]);
		}
	}

	public void Back()
	{
		mainMenu.Open();
	}

	public void Unlock()
	{
		BuyItem(DM3D_ITEM.ALL_LEVELS);
	}

	protected override void BuyCallback(bool success)
	{
		base.BuyCallback(success);

		if (success)
		{
			DM3D_Purchase.ItemWasPurchase(_item);
			PlayerProgressDM3D.UnlockLocation(1);
			PlayerProgressDM3D.UnlockLocation(2);
			PlayerProgressDM3D.UnlockLocation(3);
			// Re-stores the centered location after the unlocks.
			PlayerProgressDM3D.SetCurrentLocation(scroll.currentLocation);
		}
	}
	
	public override void Escape()
	{
		Back();
	}

	public void Awake()
	{
		cantWaitText[0].text = Localization.GetText(TEXT_ID.CANT_WAIT_BIG);
		cantWaitText[1].text = Localization.GetText(TEXT_ID.CANT_WAIT_SMALL);
	}
}
