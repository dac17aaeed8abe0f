/*
 * Runs a purchase behind a waiting menu opened with this shop as its back target. BuyItem stores
 * the item and starts the purchase. A start code other than NO_ERROR goes straight into
 * BuyCallback, which shows the result, records a success and closes the waiting menu one second
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseShopMenu : BaseMenu 
{
	protected DM3D_ITEM _item;
	public WaitingMenu waitingMenu;

	protected void BuyItem(DM3D_ITEM item)
	{
		waitingMenu.Setup(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING), null, true);
		waitingMenu.OpenWithBack(this);
		_item = item;
		if (DM3D_Purchase.BuyItem(item, BuyCallback) != AM_BUY_ERROR.NO_ERROR)
		{
			BuyCallback(false);
		}
	}

	protected virtual void BuyCallback(bool success)
	{
		waitingMenu.Setup(null, success ? Localization.GetText(TEXT_ID.PURCHASE_OK) : Localization.GetText(TEXT_ID.PURCHASE_FAIL), false);
		if (success)
		{
			DM3D_Purchase.ItemWasPurchase(_item);
			if ((int)_item <= 3)
			{
				Flurry.LogEvent("Buy_SBomb", new Dictionary<string,string>
				{
					{"Way", _backMenu.name.Split('_')[1]}
				});
			}
		}

		waitingMenu.StartCoroutine(GoBack());
	}

	protected IEnumerator GoBack()
	{
		yield return new WaitForSeconds(1);
		waitingMenu.ClickBackButton();
	}
}
