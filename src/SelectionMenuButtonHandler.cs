/*
 * Drives the player-selection menu. On wake it logs a design event, caches every child Image and
 * Text, and runs two fades on them. A single click handler chooses an action by the sender's
 * object name: go back, start play, restore purchases, show a rewarded ad, or buy the unlock
 * package. The Back and Play branches fade the cached graphics and save user prefs, and any other
 * name does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenuButtonHandler : MonoBehaviour {
	Image[] Images;
	Text[] Text;

	FadeInOut fadeInOut;
	void Awake () {
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Start");

		Images =   GetComponentsInChildren<Image>();
		Text   =   GetComponentsInChildren<Text> ();

		fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut> ();
		fadeInOut.CrossFade (Text, Images, 0, 0);
		fadeInOut.CrossFade (Text, Images, 1.0f, 0.5f);
		
	}

	// Invoked on any button click
	public void onBtnClick(GameObject sender) {
		if (sender.name.Equals ("btn_Back")) {
			// we're back in the menu, so we no longer need the buy-popup.
			GameObject buyPopUp = GameObject.FindWithTag("BuyPopup");
			
			if (buyPopUp != null) {
				Destroy(buyPopUp);
			}

			UserPrefs.Save();

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu ();
			fadeInOut.CrossFade (Text, Images, 0, 0.5f);

			return;
		} 

		if (sender.name.Equals ("btn_Play")) {
			fadeInOut.CrossFade (Text, Images, 0, 0.5f);


			// If the selected player is locked, the selection falls back to player 0 before the
			// next menu opens and before Save stores it.
			if (!UserPrefs.playerUnlockArray [UserPrefs.playerID])
				UserPrefs.playerID = 0;

			
			if ( GameObject.FindGameObjectWithTag("LevelThankyou")){
				Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
			}
			
			
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Play");

			SingeltonBase<MenuManager>.Instance.SwitchNextMenu ();
			UserPrefs.Save();

			return;
		} 

		if (sender.name.Equals ("btn_Restore")) {

			// Restore runs only while isIgnoreAds is false; otherwise the click does nothing.
			if ( !UserPrefs.isIgnoreAds)
			{
				Variables.isBtnRestoreSource = true;
				SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions ();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Restore");
			}

			return;
		}

		
		if (sender.name.Equals ("btn_FreeCoins")) {
			Variables.isBtnFreeSource = true;
			UnityAdsHelper.ShowAd("rewardedVideoZone");

			return;
		}


		if (sender.name.Equals ("btn_UnlockAll")) {
			// Clears the flag that the Restore branch sets before purchasePackage runs.
			Variables.isBtnRestoreSource = false;
			GetComponent<BuyPopUpController>().purchasePackage();
		}

	}

	void SwitchMenu() {
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu ();
	}
}
