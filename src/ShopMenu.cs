/*
 * Shop screen that sells items 0 to 3 through the base purchase flow and grants ALL_BOMBS for a
 * rewarded video on Android. It also opens Tapjoy offers and can restore the all-levels purchase.
 * While enabled it follows DM3D_Purchase super bomb count changes, and it unsubscribes on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

public class ShopMenu : BaseShopMenu
{
	public Text superBombCount;
	public Button video;

	public GameObject[] tabs;

	public GameObject restore;

	private static Action<bool> s;

	public void OnEnable()
	{
		OnChangeSuperBombCount(DM3D_Purchase.superBombCount);
		DM3D_Purchase.onChangeSuperBombCount += OnChangeSuperBombCount;
		video.interactable = RewardedVideo.canShow;
	}

	public void OnDisable()
	{
		DM3D_Purchase.onChangeSuperBombCount -= OnChangeSuperBombCount;
	}

	void OnChangeSuperBombCount(int value)
	{
		// Counts of 1000 and above collapse, e.g. 999 shows "999" and 1000 shows "1K+".
		superBombCount.text = value < 1000 ? value.ToString() : "1K+";
	}

	public void Buy(int index)
	{
		switch (index)
		{
			case 0:
			case 1:
			case 2:
			case 3:
				// Indexes 0 to 3 cast directly onto DM3D_ITEM values.
				BuyItem((DM3D_ITEM)index);
				break;
			case 4:
				waitingMenu.Setup(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING),null,true);
				waitingMenu.OpenWithBack(this);
				_item = DM3D_ITEM.ALL_BOMBS;
				if(PlayerProgressDM3D.version == GAME_VERSION.Android)
				{
					RewardedVideo.Show((float res) => {
						// A positive reward value counts as a successful purchase, and the video
						// button is refreshed because another video may not be available.
						BuyCallback(res > 0);
						video.interactable = RewardedVideo.canShow;
					});
				}
				break;
			case 5:
				TapjoyOffers.Instance.ShowOffers((result) => {Debug.Log("TapjoyOffers.ShowOffers "+(result?"SUCCESS":"FAILED"));});
				break;
		}
	}

	public void Restore()
	{
		waitingMenu.Setup(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING),null,true);
		waitingMenu.OpenWithBack(this);
		_item = DM3D_ITEM.ALL_LEVELS;
		AM_BUY_ERROR error = DM3D_Purchase.Restore(RestoreCallback);
		// An error returned immediately by Restore is reported through the same callback as a
		// failure.
		if(error != AM_BUY_ERROR.NO_ERROR)
		{
			RestoreCallback(false);
		}
	}
	
	protected void RestoreCallback(bool success)
	{
		base.BuyCallback(success);
		
		// Locations 1 to 3 are unlocked only for a successful restore while the item is
		// ALL_LEVELS.
		if (success && _item == DM3D_ITEM.ALL_LEVELS)
		{
			PlayerProgressDM3D.UnlockLocation(1);
			PlayerProgressDM3D.UnlockLocation(2);
			PlayerProgressDM3D.UnlockLocation(3);
		}
	}

	public void Awake()
	{
		// The restore object is destroyed on every Awake, and the tabs stay visible only on
		// Android.
		Object.Destroy(restore);
		if(PlayerProgressDM3D.version != GAME_VERSION.Android)
		{
			foreach(GameObject go in tabs)
			{
				go.SetActive(false);
			}
		}
	}
}
