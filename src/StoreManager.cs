using UnityEngine;

/// <summary>
/// Applies what the store says the player owns: the unlock-all product unlocks every horse and
/// removes the ads.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
	public const string UNLOCK_ALL = "unlock_all_horses";

	public void RestoreCompletedTransactions()
	{
		foreach (string product in Store.RestoreCompletedTransactions())
		{
			ProvideContent(product);
		}
	}

	public void ProvideContent(string product)
	{
		if (product != UNLOCK_ALL)
			return;
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
		{
			UserPrefs.playerUnlockArray[i] = true;
		}
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save();

		// The selection menu, if shown, drops the buy panel of the horse on screen.
		PlayerBuyController menu = FindObjectOfType<PlayerBuyController>();
		if (menu != null)
		{
			menu.setBuyPanel();
			menu.setUpgradePanel();
		}
	}
}
