/*
 * Drives the horse selection menu with send and wait commands and checks what each button leaves
 * behind. That covers the chosen horse with its camera, doors, name and panels, and the arrows at
 * the ends. It also covers stat upgrades with their prices, bars and coins, the back and play
 * buttons, and buying and restoring through the unpaid Store stub.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BrowseMovesCameraDoorsNameBarsAndPanel()
	{
		Game.Start();
		Game.Run("wait 1", "send SelectionMenu IncrementIndex");
		Assert.Equal(1, UserPrefs.playerID);
		// HorseIndex runs opposite to playerID, as 4 minus it: playerID 1 gives 3 here, 0 gives 4
		// below and 4 gives 0 in the next test.
		Assert.Equal(3, Constants.HorseIndex);
		Assert.Equal("HorseName1", Game.Get<Image>("PlayerName").sprite.name);
		// Horse 1 starts locked, so it shows the buy panel; horse 0, the only horse unlocked at
		// the start, shows the upgrade panel below.
		Assert.NotNull(GameObject.Find("BuyPanel"));
		Assert.Null(GameObject.Find("UpgradePanel"));
		Assert.False(Game.Get<Animator>("SelectionMenuDoors").GetBool("Open"));
		Game.Run("wait 2");
		Assert.InRange(Camera.main.transform.position.x, 29.5f, 30.5f);
		Assert.True(Game.Get<Animator>("SelectionMenuDoors").GetBool("Open"));
		Assert.Equal(1, Game.Count("[sound] NEIGHSOUND"));

		Game.Run("send SelectionMenu DecrementIndex");
		Assert.Equal(0, UserPrefs.playerID);
		Assert.Equal(4, Constants.HorseIndex);
		Assert.Null(GameObject.Find("PreArrow"));
		Assert.NotNull(GameObject.Find("UpgradePanel"));
	}

	[Fact]
	public void ArrowsStopAtTheEnds()
	{
		Game.Start();
		// Five presses from 0 would reach 5, but the index stops at 4, the last horse, and the
		// next arrow goes away.
		for (int i = 0; i < 5; i++)
			Game.Run("send SelectionMenu IncrementIndex");
		Assert.Equal(4, UserPrefs.playerID);
		Assert.Equal(0, Constants.HorseIndex);
		Assert.Null(GameObject.Find("NextArrow"));
		Assert.NotNull(GameObject.Find("PreArrow"));
	}

	[Fact]
	public void PickByNumberShowsThatHorseNameAndDescription()
	{
		Game.Start();
		Game.Run("send SelectionMenu onBtnClick 2", "send SelectionMenu setPlayerOnScreen");
		Assert.Equal(2, UserPrefs.playerID);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(i == 2, GameObject.Find("Horse" + i) != null);
			Assert.Equal(i == 2, GameObject.Find("HorseName" + i) != null);
		}
		Assert.Equal("An All Rounder Breed Suitable For Any Task", Game.Get<Text>("Description").text);
	}

	[Fact]
	public void FirstUnaffordableUpgradeShowsOutOfCoinsMenu()
	{
		Game.Start();
		// Coins start at 0 and the first upgrade costs 100, so nothing is spent, no sound plays
		// and the stat stays at level 1.
		Game.Run("send SelectionMenu SpeedUpgrade");
		Assert.NotNull(GameObject.Find("LevelOutOfCoins(Clone)"));
		Assert.Equal(0, Game.Count("[sound] UPGRADESOUND"));
		Assert.Equal(1, UserPrefs.Item5Speed);
		Assert.Equal("100", Game.Get<Text>("SpeedPrice").text);

		Text message = Game.Get<Text>("Message");
		// The message fades in from 0: it is still at 0 one 0.02 s frame after the click and part
		// way up 0.7 s later.
		Game.Run("wait 0.02");
		Assert.Equal(0, message.alpha);
		Game.Run("wait 0.7");
		Assert.InRange(message.alpha, 0.4f, 0.6f);
	}

	[Theory]
	[InlineData("Speed", 2.6f)]
	[InlineData("Stamina", 2.3f)]
	[InlineData("Jump", 2.5f)]
	public void UpgradeSpendsLevelTimesHundredUpToLevelTen(string stat, float barDivisor)
	{
		Game.Start();
		UserPrefs.totalCoins = 5000;
		Game.Run("send SelectionMenu " + stat + "Upgrade");
		// Level n costs n × 100: going from 1 to 2 takes 100 of the 5000, and the next price shown
		// is 200.
		Assert.Equal(4900, UserPrefs.totalCoins);
		Assert.Equal(2, PlayerPrefs.GetInt("Item5" + stat));
		Assert.Equal("200", Game.Get<Text>(stat + "Price").text);
		Assert.Equal("4900", Game.Get<Text>("TotalCoins").text);
		Assert.Equal(1, Game.Count("[GA] design PlayerEvolve:5" + stat));
		Assert.Equal(1, Game.Count("[sound] UPGRADESOUND"));
		Assert.NotNull(GameObject.Find("RewardEffect(Clone)"));
		Game.Run("wait 3");
		// After 3 s the bar at level 2 reads 0.2 divided by the stat's divisor, for speed 0.2 /
		// 2.6 ≈ 0.077.
		Assert.Equal(0.2f / barDivisor, Game.Get<Image>(stat + "Bar").fillAmount, 0.005f);

		// Eight of the ten presses reach level 10, costing 200 + 300 + … + 900 = 4400, so 4500 is
		// spent in all; the last two presses change nothing and 500 coins remain.
		for (int i = 0; i < 10; i++)
			Game.Run("send SelectionMenu " + stat + "Upgrade");
		Assert.Equal(10, PlayerPrefs.GetInt("Item5" + stat));
		Assert.Equal(5000 - 4500, UserPrefs.totalCoins);
		Assert.Equal("Upgraded", Game.Get<Text>(stat + "Upgraded").text);
		Assert.Equal("", Game.Get<Text>(stat + "Price").text);
		Assert.False(Game.Get<Button>(stat + "Upgrade").interactable);
	}

	[Fact]
	public void BackSavesAndShowsMainMenu()
	{
		Game.Start();
		Text coins = Game.Get<Text>("TotalCoins");
		Game.Run("wait 1");
		Assert.Equal(1, coins.alpha);
		// Set without saving, so the 70 in PlayerPrefs below can only have been written by the
		// back button.
		UserPrefs.totalCoins = 70;
		Game.Run("send SelectionMenu onBtnClick btn_Back");
		Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Null(GameObject.Find("SelectionMenu"));
		Game.Run("wait 0.5");
		Assert.Equal(0, coins.alpha);
	}

	[Fact]
	public void PlayOnLockedHorseFallsBackToHorseZeroAndLoadsRace()
	{
		Game.Start();
		Game.Run("send SelectionMenu IncrementIndex", "send SelectionMenu onBtnClick btn_Play");
		Assert.Equal(0, UserPrefs.playerID);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerID"));
		Assert.Equal(1, Game.Count("[GA] design PlayerSelectionMenu:Play"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Game.Player);
	}

	[Fact]
	public void UnpaidStoreUnlocksNothing()
	{
		Game.Start();
		// Restore finds nothing and the Store stub refuses the purchase, so only horse 0 stays
		// unlocked and no business event is logged.
		Game.Run("send SelectionMenu onBtnClick btn_Restore", "send SelectionMenu onBtnClick btn_UnlockAll");
		Assert.Equal(new[] { true, false, false, false, false }, UserPrefs.playerUnlockArray);
		Assert.False(UserPrefs.isIgnoreAds);
		Assert.Equal(1, Game.Count("[store] purchase unlock_all_horses: refused"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[GA] business"));
	}

	[Fact]
	public void OwnedUnlockAllIsRestoredOnce()
	{
		Game.Start();
		Game.Run("send SelectionMenu IncrementIndex");
		Store.MarkOwnedForTest(StoreManager.UNLOCK_ALL);
		Game.Run("send SelectionMenu onBtnClick btn_Restore", "send SelectionMenu onBtnClick btn_Restore");
		Assert.Equal(new[] { true, true, true, true, true }, UserPrefs.playerUnlockArray);
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Equal(1, PlayerPrefs.GetInt("IgnoreAds"));
		Assert.Null(GameObject.Find("BuyPanel"));
		// The stub prints on each call, so one restore line means the second press did not ask the
		// store again.
		Assert.Single(Engine.Log.FindAll(l => l.StartsWith("[store] restore")));
	}

	[Fact]
	public void PaidUnlockAllIsAppliedAndLogged()
	{
		Game.Start();
		Store.MarkOwnedForTest(StoreManager.UNLOCK_ALL);
		Game.Run("send SelectionMenu onBtnClick btn_UnlockAll");
		Assert.True(UserPrefs.playerUnlockArray[4]);
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Equal(1, Game.Count("[GA] business Purchase:unlock_all_horses USD 99"));
	}
}
