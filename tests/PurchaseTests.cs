/*
 * Buys items through DM3D_Purchase with the store answering paid or unpaid, then checks the super
 * bomb and skip counts. Buy requires the request itself to return no error. It applies the item
 * only when the answer is paid.
 */
using Xunit;

public class PurchaseTests
{
	static bool? Buy(DM3D_ITEM item)
	{
		bool? answer = null;
		Assert.Equal(AM_BUY_ERROR.NO_ERROR, DM3D_Purchase.BuyItem(item, success => answer = success));
		if (answer == true)
		{
			DM3D_Purchase.ItemWasPurchase(item);
		}
		return answer;
	}

	[Fact]
	public void AnUnpaidPurchaseLeavesTheCounts()
	{
		Fresh.Start();
		PlayerProgressDM3D.AddPlayerProgressDM3D();

		Assert.False(Buy(DM3D_ITEM.SUPERBOMB_4));
		Assert.False(Buy(DM3D_ITEM.ALL_LEVELS));
		Assert.Equal(0, DM3D_Purchase.superBombCount);
		Assert.False(DM3D_Purchase.WasUpgrade());
		Assert.False(DM3D_Purchase.UseAerobomb());
	}

	[Fact]
	public void APaidPackIsCountedAndSpentOneByOne()
	{
		Fresh.Start();
		AM_Purchase.AnswerPaid(true);
		int changed = -1;
		System.Action<int> onChange = value => changed = value;
		DM3D_Purchase.onChangeSuperBombCount += onChange;

		Assert.True(Buy(DM3D_ITEM.SUPERBOMB_1));
		// The single bought bomb is spent, the change event reports zero, and a second use fails.
		Assert.True(DM3D_Purchase.UseAerobomb());
		DM3D_Purchase.onChangeSuperBombCount -= onChange;

		Assert.Equal(0, changed);
		Assert.False(DM3D_Purchase.UseAerobomb());
	}

	[Fact]
	public void ABoughtSkipIsSpentOnce()
	{
		Fresh.Start();
		AM_Purchase.AnswerPaid(true);

		Assert.True(Buy(DM3D_ITEM.LEVEL_SKIP));
		Assert.Equal(1, DM3D_Purchase.skipCount);
		DM3D_Purchase.SpendSkip();
		// The second spend finds no skip and leaves the count at zero rather than below.
		DM3D_Purchase.SpendSkip();
		Assert.Equal(0, DM3D_Purchase.skipCount);
	}
}
