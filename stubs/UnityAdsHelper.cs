// Stand-in for the rewarded-video ads helper: no ad is shown. ShowAd raises the outcome that the
// setting names (the environment variable ADS_OUTCOME, or Outcome): finished unless set, else
// failed or skipped.
using System;

public static class UnityAdsHelper
{
	public static Action onFinished, onFailed, onSkipped;
	public static string Outcome = Environment.GetEnvironmentVariable ("ADS_OUTCOME") ?? "finished";

	public static void ShowAd (string zone)
	{
		UnityEngine.Engine.Print ("[ads] rewarded video " + zone + ": " + Outcome);
		Action outcome = Outcome == "failed" ? onFailed : Outcome == "skipped" ? onSkipped : onFinished;
		if (outcome != null) outcome ();
	}
}
