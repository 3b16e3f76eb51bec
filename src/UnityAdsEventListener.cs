/*
 * Turns ad results raised by UnityAdsHelper into game reactions: finished ads award coins or
 * unlock a level, failures show a notice, and skips restore the previous game state; each then
 * clears the shared source flag.
 */
using UnityEngine;

public class UnityAdsEventListener : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Each call adds the handlers again, so calling twice makes every result fire twice.
	/// </summary>
	public static void SetListeners()
	{	
		UnityAdsHelper.onFinished += OnAdFinished;
		
		UnityAdsHelper.onFailed+= OnAdFailed;
		
		UnityAdsHelper.onSkipped+= OnAdSkipped;

	}

	static void OnAdFinished()
	{
		if (Variables.isBtnFreeSource) {
			RewardManager.Instance.awardCoins ();
			GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ().InstantiateEffect ();
		} else {
			RewardManager.Instance.AdBasedUnlockLevel ();
		}
		setSourceFalse ();
	}

	static void OnAdFailed()
	{
		if(GameObject.FindWithTag("LockedLevelSkip"))
		{
			GameObject.FindWithTag("LockedLevelSkip").GetComponent<LockedLevelSkip>().DisplayAdFailPanel();
		}
		else if(!GameObject.FindGameObjectWithTag("AdNotAvailable"))
		{
			Instantiate(Resources.Load("uGUIMenus/AdNotAvailable"));
		}
		setSourceFalse ();
	}

	static void OnAdSkipped()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
		setSourceFalse ();
	}

	static void setSourceFalse(){
		Variables.isBtnFreeSource = false;
	}
}
