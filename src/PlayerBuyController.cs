using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The selection menu's coin total, and the buy or upgrade panel of the horse on screen.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	public Text totalCoins;
	public GameObject BuyPanel;
	public GameObject UpgradePanel;

	public void setBuyPanel()
	{
		BuyPanel.SetActive(!UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}

	public void setUpgradePanel()
	{
		UpgradePanel.SetActive(UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}
}
