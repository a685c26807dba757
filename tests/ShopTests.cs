/*
 * Drives the shop's head-item tab through saved player values and simulated clicks. Each test
 * seeds level, gold and gems, opens the market, then steps through items with NextItem or
 * PreviousItem. It checks the labels and the balances on GameSettingsScript, and the head_N keys
 * in PlayerPrefs that mark an item as owned. The tests cover four purchase paths: enough currency,
 * too little currency, a gem-priced item, and a level-locked item bought outright with gems.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Seeds the levelPanda, gold and diamond save keys, opens the Heads tab, and returns the
	/// settings component whose balances the tests assert.
	/// </summary>
	GameSettingsScript OpenShop(int level = 1, int gold = 0, int gems = 0)
	{
		StartSaved(("levelPanda", level), ("gold", gold), ("diamond", gems));
		Do("click MarketButton");
		Do("click Heads");
		return Find<GameSettingsScript>("GameSettings");
	}

	[Fact]
	public void BrowsingShowsAnItemAndBuyingWithGoldOwnsAndWearsIt()
	{
		var settings = OpenShop(gold: 150);
		Assert.Equal(-350, Find("GoldBackground").transform.localPosition.x);
		Assert.Equal("Nothing", Find<Text>("ItemName").text);
		Do("click NextItem");
		Assert.Equal("Hat 1", Find<Text>("ItemName").text);
		Assert.Equal("Price 100", Find<Text>("ItemPrice").text);
		Assert.Equal("ic_gold", Find<Image>("PriceIcon").sprite.name);
		Assert.True(Find("head0").activeSelf);

		Do("click Buy");
		// The 100-gold hat taken from 150 leaves 50.
		Assert.Equal(50, settings.MyGold);
		Assert.Equal(1, PlayerPrefs.GetInt("head_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("head"));
		Assert.False(Find("Buy").activeSelf);
		Assert.True(Find("AlreadyBought").activeSelf);

		// The wait lets the purchase settle before Home reloads, so the worn hat is seen to
		// persist across scene loads.
		Do("wait 0.1");
		Start("Home");
		Assert.True(Find("head0").activeSelf);
	}

	[Fact]
	public void TooLittleGoldOpensTheInAppPanel()
	{
		var settings = OpenShop(gold: 99);
		Do("click NextItem");
		Do("click Buy");
		Assert.Equal(99, settings.MyGold);
		Assert.True(Find("InAppPanel").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("head_0"));
		Do("click CloseInApp");
		Assert.False(Find("InAppPanel").activeSelf);
	}

	[Fact]
	public void GemItemIsBoughtWithGems()
	{
		var settings = OpenShop(level: 2, gems: 25);
		// Four backward steps from the starting "Nothing" entry reach Hat 3. Going from 25 gems
		// down to 5 means it costs 20.
		Do("click PreviousItem");
		Do("click PreviousItem");
		Do("click PreviousItem");
		Do("click PreviousItem");
		Assert.Equal("Hat 3", Find<Text>("ItemName").text);
		Assert.Equal("ic_gems", Find<Image>("PriceIcon").sprite.name);
		Do("click Buy");
		Assert.Equal(5, settings.MyDiamond);
		Assert.Equal(1, PlayerPrefs.GetInt("head_2"));
	}

	[Theory]
	[InlineData(1, 30)]
	[InlineData(5, 75)]
	public void LevelLockedItemOffersAGemUnlock(int item, int gems)
	{
		var settings = OpenShop(gold: 1000, gems: gems);
		// The loop makes item + 1 clicks because the first click moves from "Nothing" to head_0.
		// For item 1 that is two clicks, reaching Hat 2, which is saved as head_1.
		for (int i = 0; i <= item; i++) Do("click NextItem");
		Assert.True(Find("Locked").activeSelf);
		Assert.StartsWith("Level ", Find<Text>("ItemLock").text);

		Do("click Buy");
		Assert.Equal(1000, settings.MyGold);
		Assert.True(Find("DayLockPanel").activeSelf);
		Assert.Equal("Price " + gems, Find<Text>("DayLockPrice").text);

		Do("click ForceBuy");
		// The gem count in each row equals the unlock price, so the balance drops to exactly 0
		// while gold stays at 1000.
		Assert.Equal(0, settings.MyDiamond);
		Assert.Equal(1, PlayerPrefs.GetInt("head_" + item));
		Assert.False(Find("DayLockPanel").activeSelf);
	}

	[Fact]
	public void GemUnlockWithTooFewGemsOpensTheInAppPanel()
	{
		// 29 gems is one short of the 30-gem unlock price for item 1.
		OpenShop(gems: 29);
		Do("click NextItem");
		Do("click NextItem");
		Do("click Buy");
		Do("click ForceBuy");
		Assert.True(Find("InAppPanel").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("head_1"));
	}
}
