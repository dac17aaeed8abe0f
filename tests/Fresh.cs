using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start for each test: no objects, no saved values, the store unpaid.
public static class Fresh
{
	public static void Start()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		AM_Purchase.AnswerPaid(false);
		MenuController.startMenuIndex = -1;
	}
}
