/*
 * Drives the in-race HUD. It fades the loading overlay and this object's UI, and passes fast-run,
 * slow-run, jump, pause and camera button presses to the player's PlayerController and other
 * managers. It also animates the stamina and speed bars every frame. Bar limits and drain rates
 * come from getPlayer, which reads the selected horse's stats just after Start, so until then
 * Update works with zero factors. The fast and slow flags set by the button handlers are what
 * Update reads to choose a bar branch.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventHandler : MonoBehaviour
{
	GameObject player;

	PlayerController playerController;


	[SerializeField]
	public GameObject LoadingImage;
	public Image staminaBar;
	public Image speedBar;

	bool snapshotTaken;

	int adsStatus;

	Refrences refrencesObj;

    /// <summary>
    /// These gate the fast and slow run handlers; Start clears both on level 0.
    /// </summary>
    [HideInInspector]
	public bool canUsePushBtn = true;
    [HideInInspector]
	public bool canUsePullBtn = true;

    [HideInInspector]
	public bool isFastBtnPressed = false;

    [HideInInspector]
	public bool isSlowBtnPressed = false;

	/// <summary>
	/// This is the speed bar change per second of game time. At 0.04, the full 0.2 rise takes 5
	/// seconds and the 0.1 drop takes 2.5 seconds.
	/// </summary>
	float speedDecreaseFactor = 0.04f;
	float speedIncreaseFactor = 0.04f;

	/// <summary>
	/// This is the resting speed bar fill for the selected horse. Update lets the bar rise to 0.2
	/// above it while fast-running and sink to 0.1 below it while slowing.
	/// </summary>
	float originalSpeedBarFillAmount;

	float staminaDecreaseFactor;
	float staminaIncreaseFactor;
	float normalStaminaIncreaseFactor = 0.008f;
	public float originalSpeed;
	public float fastBtnSpeed;
	public float slowBtnSpeed;

	public GameObject SpeedUpPopUp;
	public GameObject SpeedDown;
	public GameObject StaminaSpeed;
	public Image PushButton, EasyButton;

	private MotionBlur motionBlur;

	private Image[] LoadingImages;
	private Text[] LoadingText;
	private FadeInOut fadeInOut;

    [HideInInspector]
	public Image[] Images;
    [HideInInspector]
	public Text[] Text;
	void Awake(){

		LoadingImages = LoadingImage.GetComponentsInChildren <Image> ();
		LoadingText = LoadingImage.GetComponentsInChildren <Text> ();
		fadeInOut = GameObject.FindWithTag ("Manager").GetComponent<FadeInOut> ();

		// The overlay is activated before its fades; DisbaleAfterSec fades it again at 0.5 seconds
		// and destroys it.
		LoadingImage.SetActive (true);
		fadeInOut.CrossFade (LoadingText, LoadingImages, 0, 0);
		fadeInOut.CrossFade (LoadingText, LoadingImages, 1, 0);
	}

	void Start ()
	{
		// On level 0 the push and easy buttons start hidden, and the ShowSpeedUpPopUp chain turns
		// them back on.
		if (UserPrefs.currentLevel == 0) {
			PushButton.gameObject.SetActive (false);
			EasyButton.gameObject.SetActive (false);
		}
		// The time scale is reset because OnPauseClick sets it to 0, and both the Invoke timers
		// and Update's deltaTime-based bar changes depend on it.
		Time.timeScale = 1;

		Images = GetComponentsInChildren <Image> ();
		Text = GetComponentsInChildren <Text> ();
		fadeInOut.CrossFade (Text, Images, 0, 0)	;
		if (UserPrefs.currentLevel == 0) {
			canUsePullBtn = false;
			canUsePushBtn = false;
		}

		refrencesObj = FindObjectOfType <Refrences> ();
		motionBlur = Camera.main.GetComponent <MotionBlur> ();
		motionBlur.enabled = false;
		player = GameObject.FindWithTag ("Player");
		playerController = player.GetComponent <PlayerController> ();

		// getPlayer repeats the player lookup after 0.01 seconds, then reads its speed and the
		// horse stats.
		Invoke ("getPlayer", 0.01f);
		Invoke ("DisbaleAfterSec", 0.5f);

	}

	void getPlayer(){
		
		player = GameObject.FindWithTag ("Player");
		playerController = player.GetComponent <PlayerController> ();
		originalSpeed = playerController.translateSpeed;

		// Only indices 0 to 4 are handled; any other value leaves the resting fill and the stamina
		// drain at 0. Drain is 0.1 divided by stamina, so a stamina of 5 drains 0.02 per second
		// and empties a full bar in 50 seconds.
		if (Constants.HorseIndex == 0) {
			originalSpeedBarFillAmount = UserPrefs.Item1Speed / 11;
			staminaDecreaseFactor = 0.1f / UserPrefs.Item1Stamina;
			staminaIncreaseFactor = UserPrefs.Item1Stamina / 100;
		} else if (Constants.HorseIndex == 1) {
			originalSpeedBarFillAmount = UserPrefs.Item2Speed / 11;
			staminaDecreaseFactor = 0.1f / UserPrefs.Item2Stamina;
			staminaIncreaseFactor = UserPrefs.Item2Stamina / 100;
		} else if (Constants.HorseIndex == 2) {
			originalSpeedBarFillAmount = UserPrefs.Item3Speed / 11;
			staminaDecreaseFactor = 0.1f / UserPrefs.Item3Stamina;
			staminaIncreaseFactor = UserPrefs.Item3Stamina / 100;
		} else if (Constants.HorseIndex == 3) {
			originalSpeedBarFillAmount = UserPrefs.Item4Speed / 11;
			staminaDecreaseFactor = 0.1f / UserPrefs.Item4Stamina;
			staminaIncreaseFactor = UserPrefs.Item4Stamina / 100;
		} else if (Constants.HorseIndex == 4) {
			originalSpeedBarFillAmount = UserPrefs.Item5Speed / 11;
			staminaDecreaseFactor = 0.1f / UserPrefs.Item5Stamina;
			staminaIncreaseFactor = UserPrefs.Item5Stamina / 100;
		}


		staminaIncreaseFactor = 0.020f;
		// These are fixed offsets from the player's translateSpeed; for example, 10 gives 14 for
		// fast and 7 for slow.
		fastBtnSpeed = originalSpeed + 4.0f;
		slowBtnSpeed = originalSpeed - 3.0f;

		staminaBar.fillAmount = 1f;
		speedBar.fillAmount = originalSpeedBarFillAmount;




	}

	void Update ()
	{
		// Fast running drains stamina only while some remains. If the bar hits 0 with fast still
		// held, control falls to the else branch, which clears the flags. Image.fillAmount clamps
		// to 0..1, so the additions below never overfill.
		if (isFastBtnPressed && staminaBar.fillAmount >0) {
			staminaBar.fillAmount -= (Time.deltaTime) * staminaDecreaseFactor;
			if (speedBar.fillAmount < (originalSpeedBarFillAmount + 0.2f)) {
				speedBar.fillAmount += (Time.deltaTime) * speedIncreaseFactor;
			}

		} else if (isSlowBtnPressed) {
			// Slowing refills stamina at half of staminaIncreaseFactor. With the 0.020 set in
			// getPlayer, that is 0.01 per second, against 0.008 in the idle branch.
			staminaBar.fillAmount += (Time.deltaTime) * staminaIncreaseFactor * 0.5f;
			if (speedBar.fillAmount > (originalSpeedBarFillAmount - 0.1f)) {
				speedBar.fillAmount -= (Time.deltaTime) * speedDecreaseFactor;
			}
		} else {
			isSlowBtnPressed = false;
			isFastBtnPressed = false;
			// Lerp with Time.deltaTime closes a fraction of the remaining gap each frame, easing
			// the bar back toward the resting fill.
			speedBar.fillAmount = Mathf.Lerp (speedBar.fillAmount, originalSpeedBarFillAmount, Time.deltaTime);
			staminaBar.fillAmount += (Time.deltaTime) * normalStaminaIncreaseFactor;
		}
	}

	void DisbaleAfterSec (){
		
		fadeInOut.CrossFade (LoadingText, LoadingImages, 0, 0.5f);
		// The 0.6 second destroy delay falls just after the 0.5 fade argument.
		Destroy (LoadingImage, 0.6f);
	}

	/// <summary>
	/// Each step advances time by deltaTime times 2, so the fade spans about 0.5 seconds of scaled
	/// time. The final assignment snaps alpha to its exact end value.
	/// </summary>
	IEnumerator FadeIn (CanvasGroup panel)
	{
		float startAlpha = 0;
		float endAlpha = 1;
		float duration = 0.5f;
		float speed = 1 / duration;
		float time = 0;

		while (time < 1) {
			panel.alpha = Mathf.Lerp (startAlpha, endAlpha, time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime * speed;
		}
		panel.alpha = 1;
	}

	IEnumerator FadeOut (CanvasGroup panel)
	{
		float startAlpha = 1;
		float endAlpha = 0;
		float duration = 0.5f;
		float speed = 1 / duration;
		float time = 0;

		while (time < 1) {
			panel.alpha = Mathf.Lerp (startAlpha, endAlpha, time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime * speed;
		}
		panel.alpha = 0;
	}

	public void OnPauseClick ()
	{
		fadeInOut.CrossFade (Text, Images, 0, 0.5f);
		// A zero time scale stops the Invoke timers and the bar changes until it is raised again;
		// Start sets it back to 1.
		Time.timeScale = 0;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
		SingeltonBase<AdsManager>.Instance.DisplayAd ();
	}

	public void OnCameraBtnClick ()
	{
		// The camera setting cycles through 1 to 8: 8 wraps to 1, and a stored negative value also
		// restarts at 1.
		int camVal = UserPrefs.currentCameraControl;
		camVal++;

		if (camVal > 8 || camVal < 1) {
			camVal = 1;
		}

		UserPrefs.currentCameraControl = camVal;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		Camera.main.GetComponent<SmoothFollow> ().SetCameraAngle ();
	}

	public void onJumpBtnClick(){
		// Gravity is switched off and the collider center raised to 1.56 for the jump.
		// adjustCenter restores gravity and a 0.58 center after 1.2 seconds.
		playerController.playerAnimation.JumpAnimation ();
		playerController.playerRigidbody.useGravity = false;
		playerController.playerCollider.center = new Vector3 (playerController.playerCollider.center.x, 1.56f, playerController.playerCollider.center.z);
		Invoke ("adjustCenter", 1.2f);
	}

	void adjustCenter(){
		playerController.playerRigidbody.useGravity = true;
		playerController.playerCollider.center = new Vector3 (playerController.playerCollider.center.x, 0.58f, playerController.playerCollider.center.z);
	}
	public void onFastRunBtnDown(){
		// Fast and slow running exclude each other through the animation state: fast is refused
		// while SlowRun plays, and slow is refused while FastRun plays.
		if (canUsePushBtn && !playerController.playerAnimation.GetCurrentAnimationState("SlowRun")) {
			motionBlur.enabled = true;
			isFastBtnPressed = true;
			playerController.onFastRunBtnDown ();
		}

	}

	public void onFastRunBtnUp(){
		// Releasing always clears the flag and the blur, even if the press was refused by the
		// gate.
		motionBlur.enabled = false;
		isFastBtnPressed = false;
		playerController.onFastRunBtnUp ();
	}

	public void onSlowRunBtnUp(){
		motionBlur.enabled = false;
		isSlowBtnPressed = false;
		playerController.onSlowRunBtnUp ();
	}

	public void onSlowRunBtnDown(){
		if (canUsePullBtn && !playerController.playerAnimation.GetCurrentAnimationState("FastRun")) {
			motionBlur.enabled = false;
			isSlowBtnPressed = true;
			playerController.onSlowBtnRunDown ();
		}
	}

	void ShowAd ()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();
	}

	public void ShowSpeedUpPopUp (){
		// This starts a chain of delayed steps three seconds apart: first the push button and
		// speed-up popup, then the easy button and speed-down popup, then the stamina popup. The
		// stamina popup is hidden 12 seconds after this call.
		Invoke ("PopUpWait", 3f);
	}
	private void PopUpWait(){
		PushButton.gameObject.SetActive (true);
		SpeedUpPopUp.SetActive (true);
		Invoke ("ShowSpeedDownPopUp", 3.0f);
	}
	private void ShowSpeedDownPopUp(){
		EasyButton.gameObject.SetActive (true);
		SpeedUpPopUp.SetActive (false);
		SpeedDown.SetActive (true);
		Invoke ("ShowStaminaPopUp", 3.0f);
	}
	private void ShowStaminaPopUp(){
		SpeedDown.SetActive (false);
		StaminaSpeed.SetActive (true);
		Invoke ("HideStaminaPopUp", 3.0f);
	}
	private void HideStaminaPopUp(){
		StaminaSpeed.SetActive (false);
	}

}
