using UnityEngine;

/// <summary>
/// Pays what a finished rewarded video earns: free coins, or the current level unlocked.
/// </summary>
public class RewardManager : SingeltonBase<RewardManager>
{
	public int freeCoinsReward = 100;

	public void awardCoins()
	{
		UserPrefs.totalCoins += freeCoinsReward;
		UserPrefs.Save();
		PlayerBuyController menu = FindObjectOfType<PlayerBuyController>();
		if (menu != null)
		{
			menu.totalCoins.text = string.Empty + UserPrefs.totalCoins;
		}
	}

	public void AdBasedUnlockLevel()
	{
		UserPrefs.LevelsAdUnlocked[UserPrefs.currentLevel] = true;
		UserPrefs.Save();
	}
}
