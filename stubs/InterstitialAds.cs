// Stand-in for the interstitial ads SDK: no ad is shown; the request is printed.
public static class InterstitialAds
{
	public static void Show (string placement) { UnityEngine.Engine.Print ("[ads] interstitial shown: " + placement); }
}
