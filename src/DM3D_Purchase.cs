/*
 * Maps store items to in-game goods: Init registers one product id per item, built from a prefix
 * and the item's lowercased enum name, BuyItem and Restore hand off to AM_Purchase, and
 * ItemWasPurchase turns a delivered item into a skip, a super-bomb total or the upgrade flag. All
 * counts are kept under fixed AM_Code keys, and spending only lowers a count that is above zero.
 */
using UnityEngine;
using System;

public static class DM3D_Purchase
{
	// super bombs each item gives: the four packs, then the rewarded video (ALL_BOMBS)
	private static readonly int[] SUPER_BOMBS = new int[] { 1, 5, 12, 30, 1 };

	private static string KEY_SUPER_BOMB = "dm3d_super_bomb";
	private static string KEY_SKIP = "dm3d_skip";
	private static string KEY_UPGRADE = "dm3d_upgrade";

	private static string _prefix = string.Empty;

	public static event Action<int> onChangeSuperBombCount;

	public static int superBombCount
	{
		get
		{
			return AM_Code.GetInt(KEY_SUPER_BOMB, 0);
		}
		private set
		{
			AM_Code.SetInt(KEY_SUPER_BOMB, value);
			if (onChangeSuperBombCount != null)
				onChangeSuperBombCount(value);
		}
	}

	public static int skipCount
	{
		get
		{
			return AM_Code.GetInt(KEY_SKIP, 0);
		}
		private set
		{
			AM_Code.SetInt(KEY_SKIP, value);
		}
	}

	public static AM_BUY_ERROR Init(Action<bool> callback, string prefix, AM_Purchase.SHOP_TYPE shopType)
	{
		_prefix = prefix;
		// Ids cover the enum values 0 through LEVEL_SKIP inclusive.
		string[] products = new string[(int)DM3D_ITEM.LEVEL_SKIP + 1];
		for (int i = 0; i < products.Length; i++)
		{
			products[i] = GetProductId((DM3D_ITEM)i);
		}
		return AM_Purchase.Init(products, shopType, callback);
	}

	private static string GetProductId(DM3D_ITEM item)
	{
		// Until Init sets the prefix, the id is just the lowercased enum name.
		return _prefix + item.ToString().ToLower();
	}

	public static AM_BUY_ERROR BuyItem(DM3D_ITEM item, Action<bool> callback)
	{
		return AM_Purchase.Buy(GetProductId(item), callback);
	}

	public static AM_BUY_ERROR Restore(Action<bool> callback)
	{
		return AM_Purchase.Restore(callback);
	}

	public static void ItemWasPurchase(DM3D_ITEM item)
	{
		switch (item)
		{
			case DM3D_ITEM.LEVEL_SKIP:
				skipCount++;
				break;
			case DM3D_ITEM.ALL_LEVELS:
				AM_Code.SetBool(KEY_UPGRADE, true);
				break;
			default:
				superBombCount += SUPER_BOMBS[(int)item];
				break;
		}
	}

	public static bool UseAerobomb()
	{
		if (superBombCount <= 0)
			return false;
		superBombCount--;
		return true;
	}

	public static void SpendSkip()
	{
		if (skipCount > 0)
			skipCount--;
	}

	public static bool WasUpgrade()
	{
		return AM_Code.GetBool(KEY_UPGRADE, false);
	}
}
