// Stand-ins for the maker's shared library: AM_Code (the game's values, kept in PlayerPrefs) and
// AM_Purchase (the store). The store answers every purchase and restore unpaid; only a test's own
// call to AnswerPaid makes it answer paid.
using System;
using UnityEngine;

public enum AM_BUY_ERROR
{
	NO_ERROR = 0
}

public static class AM_Code
{
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
}

public static class AM_Purchase
{
	public enum SHOP_TYPE
	{
		GooglePlay = 0,
		Amazon = 1
	}

	static bool _paid;

	public static void AnswerPaid(bool paid)
	{
		_paid = paid;
	}

	public static AM_BUY_ERROR Init(string[] productIds, SHOP_TYPE shopType, Action<bool> callback)
	{
		callback(true);
		return AM_BUY_ERROR.NO_ERROR;
	}

	public static AM_BUY_ERROR Buy(string productId, Action<bool> callback)
	{
		Debug.Log("AM_Purchase: " + productId + (_paid ? " paid" : " not paid"));
		callback(_paid);
		return AM_BUY_ERROR.NO_ERROR;
	}

	public static AM_BUY_ERROR Restore(Action<bool> callback)
	{
		callback(_paid);
		return AM_BUY_ERROR.NO_ERROR;
	}
}
