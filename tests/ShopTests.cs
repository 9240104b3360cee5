/*
 * Drives the rocket shop end to end: each test seeds saved settings through Game.Load, fires the
 * same button and call commands a player or the game would send, and then checks on-screen text,
 * manager state, logged output and the PlayerPrefs.txt save file. Save keys hold raw values, and
 * the shop shows some of them shifted: a saved part level of 3 appears as level 4. A rocketBuy
 * value of 2 marks the rocket in use, and 1 marks a rocket that is owned but idle. Scene.Load
 * rebuilds the shop from the save file alone, so it shows what a purchase actually persisted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Command prefixes that end in a space, so the button name that follows is passed as the
	/// argument.
	/// </summary>
	const string CLICK = "RocketManager.OnClickUpgrade ";
	const string BUY = "RocketManager.OnClickBuyGoldDiamon ";

	[Fact]
	public void LoadShowsTheSavedGameInTheShop()
	{
		// Part levels are stored one below what is shown: lvHull0=3 gives level 4, and
		// lvOliTank0=4 gives "LV.5". Item counts are shown unshifted.
		Scene scene = Game.Load("gold=1500000", "diamon=50", "lvHull0=3", "lvOliTank0=4", "item1=2", "item2=5", "item3=1");
		Assert.Equal("1,500,000", scene.Text("Gold"));
		Assert.Equal("50", scene.Text("Diamon"));
		Assert.Equal(4, scene.Level("HULL"));
		Assert.Equal("LV.5", scene.Text("OLITANK", 0));
		// item2 is the save key behind the RADAR button.
		Assert.Equal(new float[] { 2, 5, 1 }, new[] { "ITEM1", "RADAR", "ITEM3" }.Select(scene.Level));
		// The hull sprite index follows the saved value, not the shown level.
		Assert.Equal("hull_3", scene.Find("Rocket0").GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("10,000", scene.Text("GOLD1", 1));
	}

	[Fact]
	public void APurchaseIsSavedAndLoadedBack()
	{
		Scene scene = Game.Load("gold=1000", "sound=1");
		// An empty output means the upgrade logged nothing here, not even a sound, even though
		// sound=1 is set.
		Assert.Equal("", scene.Output(CLICK + "HULL"));
		Assert.Contains("lvHull0=1", File.ReadAllLines("PlayerPrefs.txt"));
		// A level 1 hull upgrade costs 45 gold, so 1000 becomes 955.
		Assert.Contains("gold=955", File.ReadAllLines("PlayerPrefs.txt"));

		// Reloading from the file proves both the level and the gold were written, not just held
		// in memory.
		scene = Scene.Load();
		Assert.Equal(2, scene.Level("HULL"));
		Assert.Equal("955", scene.Text("Gold"));
	}

	[Fact]
	public void BrowsingWrapsAroundTheSevenRockets()
	{
		Scene scene = Game.Load();
		// Left from rocket 0 wraps to rocket 6, which is still locked. Two steps right then pass 0
		// and reach 1.
		scene.Run(CLICK + "ButtonL");
		Assert.True(scene.Active("Rocket6"));
		Assert.False(scene.Active("Rocket0"));
		Assert.True(scene.Active("Locked"));
		scene.Run(CLICK + "ButtonR");
		scene.Run(CLICK + "ButtonR");
		Assert.True(scene.Active("Rocket1"));
		Assert.Equal("15,000", scene.Text("BuyRocket", 0));
	}

	[Fact]
	public void BuyingARocket()
	{
		Scene scene = Game.Load("gold=15000");
		scene.Run(CLICK + "ButtonR");
		scene.Run(CLICK + "ButtonR");
		// Rocket 2 is locked. Repeated buy clicks alternate between two refusal messages, starting
		// with the locked one.
		scene.Run(CLICK + "BUYROCKET");
		Assert.Equal("This rocket is locked. Clear more stages to unlock it.", scene.Text("TextBox"));
		scene.Run(CLICK + "BUYROCKET");
		Assert.Equal("Not yet! Clear more stages first.", scene.Text("TextBox"));
		scene.Run(CLICK + "BUYROCKET");
		Assert.Equal("This rocket is locked. Clear more stages to unlock it.", scene.Text("TextBox"));

		scene.Run(CLICK + "ButtonL");
		// Rocket 1 costs exactly 15,000, so the purchase leaves 0 gold and makes rocket 1 the one
		// in use (value 2).
		string output = scene.Output(CLICK + "BUYROCKET");
		Assert.Equal("0", scene.Text("Gold"));
		Assert.Equal(1, RocketManager.instance.GetRocketKind());
		Assert.Contains("ACHIEVEMENT_3", output);
		Assert.Contains("fx_select", output);
		// Use is disabled because the rocket just bought is already in use.
		Assert.False(scene.Find("UseRocket").GetComponent<Button>().interactable);
		Assert.Contains("rocketBuy1=2", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void BuyingARocketWithTooLittleGoldChangesNothing()
	{
		// One gold short of 15,000 must leave the gold, the buy button and the current rocket
		// unchanged.
		Scene scene = Game.Load("gold=14999");
		scene.Run(CLICK + "ButtonR");
		scene.Run(CLICK + "BUYROCKET");
		Assert.Equal("Not enough gold.", scene.Text("Alarm"));
		Assert.Equal("14,999", scene.Text("Gold"));
		Assert.True(scene.Active("BuyRocket"));
		Assert.Equal(0, RocketManager.instance.GetRocketKind());
	}

	[Fact]
	public void UsingAnOwnedRocket()
	{
		Scene scene = Game.Load("rocketBuy1=1");
		scene.Run(CLICK + "ButtonR");
		Assert.True(scene.Find("UseRocket").GetComponent<Button>().interactable);
		string output = scene.Output(CLICK + "USEROCKET");
		Assert.Equal(1, RocketManager.instance.GetRocketKind());
		Assert.Contains("ACHIEVEMENT_3", output);
		Assert.Equal(0.5f, scene.Find("UseRocket").GetComponent<Image>().color.a);
		// Switching rockets drops the previous rocket 0 from in use (2) back to owned (1).
		Assert.Contains("rocketBuy0=1", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void UpgradingAPart()
	{
		Scene scene = Game.Load("gold=1000");
		string output = scene.Output(CLICK + "HULL");
		Assert.Equal("955", scene.Text("Gold"));
		Assert.Equal(2, scene.Level("HULL"));
		Assert.Equal("117", scene.Text("HULL", 1));
		// resistPer rises by 0.025 per hull level from 0.05, so level 2 gives 0.1. It is compared
		// to 9 decimal places.
		Assert.Equal(0.05 + 2 * 0.025, GameManager.instance.resistPer, 9);
		Assert.Equal("hull_1", scene.Find("Rocket0").GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("fx_buy", output);

		scene.Run(CLICK + "BOOSTERS");
		Assert.Equal("LV.2", scene.Text("BOOSTERS", 0));
		Assert.Equal(2, GameManager.instance.booster);
	}

	[Fact]
	public void APartOfARocketNotBoughtCannotBeUpgraded()
	{
		// Plenty of gold shows that the refusal comes from ownership and not from cost.
		Scene scene = Game.Load("gold=100000");
		scene.Run(CLICK + "ButtonR");
		scene.Run(CLICK + "ENGINE");
		Assert.Equal("Buy this rocket first.", scene.Text("TextBox"));
		Assert.Equal("100,000", scene.Text("Gold"));
	}

	[Fact]
	public void TheLastUpgradeShowsTheFullUpgradeAlarmAndMaxMark()
	{
		// Every part is at the top saved value except earnings, which sits at 8. So only one more
		// upgrade completes rocket 0.
		Scene scene = Game.Load("gold=100000", "lvHull0=9", "lvArmor0=9", "lvEngine0=9", "lvWings0=9", "lvOliTank0=9", "lvEarnings0=8", "lvBoosters0=9");
		Assert.False(scene.Find("HULL").GetChild(1).gameObject.activeSelf);
		// The second click finds earnings already at the top, so only one fx_buy line may appear.
		string output = scene.Output(CLICK + "EARNINGS", CLICK + "EARNINGS");
		Assert.Equal("Rocket 1 is fully upgraded!", scene.Text("Alarm"));
		Assert.Equal("upmax_on_0", scene.Find("UpMax0").GetComponent<Image>().sprite.name);
		Assert.Equal("upmax_off_1", scene.Find("UpMax1").GetComponent<Image>().sprite.name);
		Assert.True(scene.Find("EARNINGS").GetChild(2).gameObject.activeSelf);
		Assert.Contains("ACHIEVEMENT_2", output);
		Assert.Single(output.Split('\n'), line => line.Contains("fx_buy"));
	}

	[Fact]
	public void BuyingItemsWithDiamonds()
	{
		// item2=10 starts the radar at its top level.
		Scene scene = Game.Load("diamon=50", "item2=10");
		// The first ITEM3 costs 40 diamonds (50 to 10), so a second one cannot be afforded.
		scene.Run(CLICK + "ITEM3");
		Assert.Equal("10", scene.Text("Diamon"));
		Assert.Equal(1, scene.Level("ITEM3"));
		Assert.Equal("83", scene.Text("ITEM3", 1));

		scene.Run(CLICK + "ITEM3");
		Assert.Equal("Not enough diamonds.", scene.Text("Alarm"));
		Assert.Equal(1, RocketManager.instance.GetItem3Lv());

		// A radar already at level 10 stays at 10 and shows its max mark.
		scene.Run(CLICK + "RADAR");
		Assert.Equal(10, RocketManager.instance.GetRadarLv());
		Assert.True(scene.Find("RADAR").GetChild(2).gameObject.activeSelf);
	}

	[Fact]
	public void BuyingGoldWithDiamondsGivesMoreAtHigherStages()
	{
		Scene scene = Game.Load("diamon=60", "stage=1");
		// GOLD1 costs 50 diamonds. At stage 1 it yields 120,000 gold, compared with the 10,000
		// shown at the default stage.
		scene.Run(BUY + "GOLD1");
		Assert.Equal("120,000", scene.Text("Gold"));
		Assert.Equal("10", scene.Text("Diamon"));
		Assert.Equal("You got 120,000 gold.", scene.Text("Alarm"));
		Assert.Contains("diamon=10", File.ReadAllLines("PlayerPrefs.txt"));

		scene.Run(BUY + "GOLD2");
		Assert.Equal("Not enough diamonds.", scene.Text("Alarm"));
	}

	[Fact]
	public void TheStoreAddsDiamondsOnlyForACompletedPurchase()
	{
		Scene scene = Game.Load("diamon=5");
		// A store click alone only logs the missing payment. Diamonds change only through
		// ProcessPurchase.
		Assert.Contains("was not paid for", scene.Output(BUY + "DIAMON1"));
		Assert.Equal(5, GameManager.instance.GetCurDiamon());

		InAppPurchaser.instance.ProcessPurchase(new UnityEngine.Purchasing.PurchaseEventArgs {
			purchasedProduct = new UnityEngine.Purchasing.Product {
				definition = new UnityEngine.Purchasing.ProductDefinition { id = "preusrocket_dia2" } } });
		// This product adds 700 diamonds to the 5 already held.
		Assert.Equal("705", scene.Text("Diamon"));
		Assert.Contains("diamon=705", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void TheAdButtonShowsAnAd()
	{
		Assert.Contains("showing ad video", Game.Load().Output(CLICK + "AD"));
	}

	[Fact]
	public void FullyUpgradedRocketsGiveGifts()
	{
		// Builds all 49 maxed save pairs, one for each part of each of the seven rockets.
		string[] max = Enumerable.Range(0, 7).SelectMany(i => new[] { "Hull", "Armor", "Engine", "Wings", "OliTank", "Earnings", "Boosters" }
			.Select(part => "lv" + part + i + "=9")).ToArray();
		// Only indices 2 and 6 end in "2=9" or "6=9", so exactly two rockets are fully upgraded
		// here.
		Scene scene = Game.Load(max.Where(pair => pair.EndsWith("2=9") || pair.EndsWith("6=9")).ToArray());
		scene.Run("RocketManager.CheckUpgradeMax");
		Assert.Equal(0, GameManager.instance.maxOilPlus);
		Assert.Equal(3, GameManager.instance.boosterPlus);

		scene = Game.Load(max);
		Assert.Contains("ACHIEVEMENT_4", scene.Output("RocketManager.CheckUpgradeMax"));
		Assert.Equal(5, GameManager.instance.maxOilPlus);
		Assert.Equal(5, GameManager.instance.boosterPlus);
	}

	[Fact]
	public void TheGameReadsTheShopThroughItsPublicCalls()
	{
		Scene scene = Game.Load("item1=3", "item3=2", "rocketBuy0=1", "rocketBuy4=2");
		// Outputs are newline-joined. Removing "\r" keeps the check independent of platform line
		// endings.
		Assert.Equal("4\n15\n2.3\n35\n", scene.Output("RocketManager.GetRocketKind", "RocketManager.GetLaserCnt", "RocketManager.GetMagnetGab",
			"RocketManager.GetItemBuyCost 1").Replace("\r", ""));
		// A temporary switch to rocket 12 must still leave Rocket0 visible.
		scene.Run("RocketManager.TempChangeRcoket 12");
		Assert.Equal(10, scene.Level("WINGS"));
		Assert.True(scene.Active("Rocket0"));
		scene.Run("RocketManager.ShowRocketCam false");
		Assert.False(scene.Active("Cam"));
	}
}
