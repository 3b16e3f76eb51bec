using UnityEngine;

/// <summary>
/// Subscribes the rewarded-video listeners once and shows interstitials unless ads are removed.
/// It lives across scene loads, so the race uses the menu's instance.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		UnityAdsEventListener.SetListeners();
	}

	public void DisplayAd()
	{
		ShowInterstitial("Pause");
	}

	public void ShowMopubAdOnLevelEnd()
	{
		ShowInterstitial("LevelEnd");
	}

	void ShowInterstitial(string placement)
	{
		if (!UserPrefs.isIgnoreAds)
		{
			InterstitialAds.Show(placement);
		}
	}
}
