/*
 * Raises each stubbed video outcome and checks the game's handlers. A finished video pays coins
 * after a free-coins click and otherwise unlocks the started level. A failure shows one notice, or
 * a locked-level panel's own fail panel. A skip restores the earlier state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
	[Fact]
	public void FinishedFreeCoinsVideoPaysCoins()
	{
		Game.Start();
		Game.Run("send SelectionMenu onBtnClick btn_FreeCoins");
		Assert.Equal(100, UserPrefs.totalCoins);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("100", Game.Get<Text>("TotalCoins").text);
		Assert.NotNull(GameObject.Find("RewardEffect(Clone)"));
		Assert.False(Variables.isBtnFreeSource);
	}

	[Fact]
	public void FinishedVideoNotForCoinsUnlocksCurrentLevel()
	{
		Game.Start(1);
		// Called straight, with no free-coins click, so the reward goes to level 1, the level
		// passed to Start, and no coins are paid.
		UnityAdsHelper.ShowAd("rewardedVideoZone");
		Assert.True(UserPrefs.LevelsAdUnlocked[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelAdUnlocked1"));
		Assert.Equal(0, UserPrefs.totalCoins);
	}

	[Fact]
	public void FailedVideoShowsAdNotAvailableOnce()
	{
		Game.Start();
		UnityAdsHelper.Outcome = "failed";
		// Two failed attempts still leave a single notice in the scene.
		Game.Run("send SelectionMenu onBtnClick btn_FreeCoins", "send SelectionMenu onBtnClick btn_FreeCoins");
		Assert.Single(GameObject.FindGameObjectsWithTag("AdNotAvailable"));
		Assert.Equal(0, UserPrefs.totalCoins);
	}

	[Fact]
	public void FailedVideoUnderLockedLevelPanelShowsItsFailPanel()
	{
		Game.Start();
		GameObject panel = new GameObject("LockedLevel") { tag = "LockedLevelSkip" };
		GameObject failPanel = new GameObject("AdFailed");
		failPanel.SetActive(false);
		panel.AddComponent<LockedLevelSkip>().AdFailPanel = failPanel;
		UnityAdsHelper.Outcome = "failed";
		UnityAdsHelper.ShowAd("rewardedVideoZone");
		Assert.True(failPanel.activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AdNotAvailable"));
	}

	[Fact]
	public void SkippedVideoClicksAndReturnsToPreviousState()
	{
		Game.Race(1);
		Game.Run("send Hud OnPauseClick");
		UnityAdsHelper.Outcome = "skipped";
		UnityAdsHelper.ShowAd("rewardedVideoZone");
		// One click comes from the pause button and one from the skip, which then makes gameplay
		// current again with pause as the previous state.
		Assert.Equal(2, Game.Count("[sound] BUTTONCLICKSOUND"));
		Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetCurrentGameState());
		Assert.Equal(GameManager.GameState.PAUSEMENU, GameManager.Instance.GetPreviousGameState());
	}
}
