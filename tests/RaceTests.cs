/*
 * Plays races frame by frame through the host and checks what the HUD buttons, tilt and swipe
 * input, hurdles and finish line produce. That covers the loading screen and fly-over preview, and
 * the countdown that hands control to the player. It also covers run speeds and stamina, jumps,
 * camera views and pause. Last come the coins and stars at the end, the interstitial ads, and the
 * analytics that the Amazon setting switches off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	[Fact]
	public void SetUpPlacesPlayerLevelDataStableAndLoadingScreen()
	{
		Game.Start(1);
		Game.Run("send SelectionMenu onBtnClick btn_Play");
		Text loading = Game.Get<Text>("LoadingText");
		Assert.Equal(0, loading.alpha);
		// The camera is at its fly-over start before any frame has run, while the loading text
		// fades in from 0.
		Assert.Equal(new Vector3(0, 12, 140).ToString(), Camera.main.transform.position.ToString());
		Game.Run("wait 0.2");
		Assert.InRange(loading.alpha, 0.3f, 0.7f);
		Assert.Equal(new Vector3(0, 0, 2).ToString(), Game.Player.transform.position.ToString());
		Assert.NotNull(GameObject.Find("LevelData1(Clone)"));
		Assert.Null(GameObject.Find("LevelData0(Clone)"));
		Assert.NotNull(GameObject.Find("Path1"));
		Assert.Null(GameObject.Find("Path0"));
		Assert.Equal(-1, GameObject.Find("Stable").transform.position.z);
		// Analytics number levels from 1: level 1 logs LevelStart2, and level 0 logs LevelStart1,
		// which the Amazon test checks for.
		Assert.Equal(1, Game.Count("[GA] design GamePlay:LevelStart2"));
		Assert.True(Game.Get<Image>("AdsImage").enabled);
		Game.Run("wait 1");
		Assert.Null(GameObject.Find("Loading"));
	}

	[Fact]
	public void AdsRemovedHideLoadingAdsImageAndLevelEndInterstitial()
	{
		Game.Start();
		// Set after Game.Start, since Start reloads UserPrefs from the emptied PlayerPrefs.
		UserPrefs.isIgnoreAds = true;
		Game.Run("send SelectionMenu onBtnClick btn_Play");
		Assert.False(Game.Get<Image>("AdsImage").enabled);
		Game.WaitFor(Race.Ended);
		Game.Run("wait 1");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[ads] interstitial"));
	}

	[Fact]
	public void PreviewFliesCountsDownAndStartsRace()
	{
		Game.Start(1);
		Game.Run("send SelectionMenu onBtnClick btn_Play");
		Game.WaitFor(() => !Game.Get<Image>("Skip").enabled);
		Assert.InRange(Vector3.Distance(new Vector3(0, 4, -8), Camera.main.transform.position), 0, 0.5f);
		Game.WaitFor(() => Game.Get<Text>("CountDown").text == "3");
		Assert.Equal(1, Game.Count("[sound] THREE"));
		// Until Go the HUD takes no input and the player controller is off; the count then steps
		// once a second.
		Assert.False(Game.Get<CanvasGroup>("Hud").blocksRaycasts);
		Assert.False(Game.Player.GetComponent<PlayerController>().enabled);
		Game.Run("wait 1");
		Assert.Equal("2", Game.Get<Text>("CountDown").text);
		Game.Run("wait 1");
		Assert.Equal("1", Game.Get<Text>("CountDown").text);
		Game.Run("wait 1");
		Assert.Equal("Go", Game.Get<Text>("CountDown").text);
		Assert.Equal(1, Game.Count("[sound] GOSOUND"));
		Assert.Equal(1, Game.Count("[sound] DOOROPENING"));
		Assert.True(Game.Get<CanvasGroup>("Hud").blocksRaycasts);
		Assert.True(Game.Player.GetComponent<PlayerController>().enabled);
		Assert.True(Game.Get<Image>("AIDot1").enabled);
		Assert.True(Game.Get<StableDoors>("DoorLeft").openDoor);
		Assert.Null(GameObject.Find("SpeedUpPopUp"));

		Game.Run("wait 2");
		Assert.Equal(Vector3.zero.ToString(), GameObject.Find("Stats").transform.localPosition.ToString());
		Assert.Equal("", Game.Get<Text>("CountDown").text);
		Assert.True(GameObject.Find("AIHorse1").transform.position.z > 0);
		Assert.True(Game.Get<Scrollbar>("AIBar1").value > 0);
		Assert.InRange(GameObject.Find("DoorRight").transform.localEulerAngles.y, 80, 90);
	}

	[Fact]
	public void SkipGoesStraightToTheFade()
	{
		Game.Start(1);
		Game.Run("send SelectionMenu onBtnClick btn_Play", "wait 1", "send Manager SkipButton");
		Assert.False(Game.Get<Button>("Skip").interactable);
		Game.Run("wait 0.5");
		Assert.Equal(1, Game.Get<Image>("BlackImage").alpha);
		Game.Run("wait 5");
		Assert.Equal("Go", Game.Get<Text>("CountDown").text);

		// Skipped before the flight starts, with the player facing slightly left: the flight
		// stays off and the rivals still line up 2 behind their first path point.
		Game.Start(1);
		Game.Run("send SelectionMenu onBtnClick btn_Play", "wait 0.02");
		Game.Player.transform.rotation = Quaternion.Euler(0, -30, 0);
		Game.Run("send Manager SkipButton", "wait 1.5");
		// The 3 is a count of decimal places: z must round to -2.000.
		Assert.Equal(-2, GameObject.Find("AIHorse1").transform.position.z, 3);
		Game.Run("wait 4");
		// The player's -30 reads back as 330, eulerAngles being kept between 0 and 360, so the
		// camera ends up facing the way the player faces.
		Assert.InRange(Camera.main.transform.eulerAngles.y, 329, 331);
	}

	[Fact]
	public void TutorialPopUpsFollowEveryThreeSecondsOnLevelZero()
	{
		// Pop-ups follow every three seconds after Go: speed-up with its push button, then
		// speed-down with the easy button, then the stamina one, which is gone by the fourth step.
		Game.Race(0);
		Assert.Null(GameObject.Find("PushButton"));
		Game.Run("wait 3");
		Assert.NotNull(GameObject.Find("SpeedUpPopUp"));
		Assert.NotNull(GameObject.Find("PushButton"));
		Game.Run("wait 3");
		Assert.Null(GameObject.Find("SpeedUpPopUp"));
		Assert.NotNull(GameObject.Find("SpeedDown"));
		Assert.NotNull(GameObject.Find("EasyButton"));
		Game.Run("wait 3");
		Assert.NotNull(GameObject.Find("StaminaSpeed"));
		Game.Run("wait 3");
		Assert.Null(GameObject.Find("StaminaSpeed"));
	}

	[Fact]
	public void FastAndSlowRunSetSpeedBarsAndStamina()
	{
		Game.Race(1);
		PlayerController player = Game.Player.GetComponent<PlayerController>();
		Image speedBar = Game.Get<Image>("SpeedBar"), stamina = Game.Get<Image>("StaminaBar");
		// The readout shows km/h as twice translateSpeed: 14 gives 28 here and 7 gives 14 below;
		// releasing either button brings the speed back to 10.
		Game.Run("wait 0.5", "send Hud onFastRunBtnDown", "wait 2");
		Assert.Equal(14, player.translateSpeed);
		Assert.Equal("28 Km/h", Game.Get<Text>("CurrentSpeed").text);
		Assert.Equal(1 / 11f + 0.08f, speedBar.fillAmount, 0.01f);
		// Stamina drops 0.1 a second while running fast: 0.8 after 2 s, 0.3 after the full 7 s,
		// and the 2 s of slow running then add back 0.02.
		Assert.Equal(0.8f, stamina.fillAmount, 0.01f);
		Game.Run("wait 5");
		Assert.Equal(1 / 11f + 0.2f, speedBar.fillAmount, 0.01f);

		Game.Run("send Hud onFastRunBtnUp");
		Assert.Equal(10, player.translateSpeed);
		Game.Run("send Hud onSlowRunBtnDown", "wait 2");
		Assert.Equal(7, player.translateSpeed);
		Assert.Equal("14 Km/h", Game.Get<Text>("CurrentSpeed").text);
		Assert.Equal(0.3f + 0.02f, stamina.fillAmount, 0.01f);
		Game.Run("send Hud onSlowRunBtnUp");
		Assert.Equal(10, player.translateSpeed);
	}

	[Fact]
	public void FastRunStopsCountingWhenStaminaRunsOut()
	{
		Game.Race(1);
		// At 0.1 a second, stamina from 1 is empty by 10 s; the extra half second leaves room for
		// the fast flag to be cleared.
		Game.Run("send Hud onFastRunBtnDown", "wait 10.5");
		Assert.Equal(0, Game.Get<Image>("StaminaBar").fillAmount, 0.01f);
		Assert.False(Game.Get<EventHandler>("Hud").isFastBtnPressed);
	}

	[Fact]
	public void RunButtonsAreIgnoredOnLevelZero()
	{
		Game.Race(0);
		Game.Run("send Hud onFastRunBtnDown");
		Assert.Equal(10, Game.Player.GetComponent<PlayerController>().translateSpeed);
		Game.Run("send Hud onSlowRunBtnDown");
		Assert.Equal(10, Game.Player.GetComponent<PlayerController>().translateSpeed);
	}

	[Fact]
	public void JumpButtonAndSwipeLiftTheColliderForAMoment()
	{
		Game.Race(1);
		PlayerController player = Game.Player.GetComponent<PlayerController>();
		Game.Run("send Hud onJumpBtnClick");
		// A jump turns gravity off and raises the collider's center from 0.58 to 1.56; within 1.3
		// s both are back, and a swipe raises it again.
		Assert.False(player.playerRigidbody.useGravity);
		Assert.Equal(1.56f, player.playerCollider.center.y);
		Game.Run("wait 1.3");
		Assert.True(player.playerRigidbody.useGravity);
		Assert.Equal(0.58f, player.playerCollider.center.y);
		Game.Run("swipe", "wait 0.1");
		Assert.Equal(1.56f, player.playerCollider.center.y);
	}

	[Fact]
	public void TiltTurnsFromTheTiltHeldWhenPlayBegan()
	{
		Game.Start(1);
		// The 0.2 tilt held when play is pressed is the zero point: holding it keeps the heading
		// at 0, and moving to 0.5 turns the player 30 degrees to the right within a second.
		Game.Run("tilt 0.2", "send SelectionMenu onBtnClick btn_Play");
		Game.WaitFor(() => Game.Get<Text>("CountDown").text == "Go");
		Game.Run("wait 1");
		Assert.Equal(0, Game.Player.transform.eulerAngles.y, 0.01f);
		Game.Run("tilt 0.5", "wait 1");
		Assert.Equal(30, Game.Player.transform.eulerAngles.y, 0.5f);
		Assert.True(Game.Player.transform.position.x > 2);
	}

	[Fact]
	public void CameraFollowsBehindAndButtonCyclesEightAngles()
	{
		Game.Race(1);
		Game.Run("wait 1");
		Vector3 camera = Camera.main.transform.position, player = Game.Player.transform.position;
		Assert.Equal(player.x, camera.x, 0.01f);
		Assert.InRange(player.z - camera.z, 4, 6);
		Transform target = GameObject.Find("EmptyBody").transform;
		// Each press moves to the next of eight views and the ninth wraps back to view 1: view 1
		// sits at yaw 0, view 2 at 317, and so on in steps of about 45 degrees down to 42.
		float[] yaw = { 0, 317, 270, 226, 180, 137, 90, 42, 0 };
		for (int i = 0; i < yaw.Length; i++)
		{
			Game.Run("send Hud OnCameraBtnClick");
			Assert.Equal(i % 8 + 1, UserPrefs.currentCameraControl);
			Assert.Equal(yaw[i], target.localEulerAngles.y, 0.1f);
		}
	}

	[Fact]
	public void PauseStopsTimeAndShowsInterstitial()
	{
		Game.Race(1);
		Game.Run("send Hud OnPauseClick");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(GameManager.GameState.PAUSEMENU, GameManager.Instance.GetCurrentGameState());
		Assert.Equal(1, Game.Count("[sound] BUTTONCLICKSOUND"));
		Assert.Equal(1, Game.Count("[ads] interstitial shown: Pause"));
		float z = Game.Player.transform.position.z;
		Game.Run("wait 1");
		Assert.Equal(z, Game.Player.transform.position.z);
	}

	[Fact]
	public void PauseShowsNoInterstitialOnceAdsRemoved()
	{
		Game.Race(1);
		UserPrefs.isIgnoreAds = true;
		Game.Run("send Hud OnPauseClick");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[ads] interstitial"));
	}

	[Fact]
	public void CleanJumpScoresFiftyAndHitSpoilsOnlyThatHurdle()
	{
		Game.Race(1);
		Text result = Game.Get<Text>("ExcellentJumpsResult");
		// Jumps go 8 units before the hurdles at z 35 and 95; the one at 65 is run into with no
		// jump, so it pays nothing, yet the jump at 95 still counts.
		Race.JumpBefore(35);
		Race.RunTo(44);
		Assert.Equal(50, UserPrefs.totalCoins);
		Assert.Equal("1 x 50 = 50", result.text);
		Race.RunTo(74);
		Assert.Equal(50, UserPrefs.totalCoins);
		Assert.Equal("1 x 50 = 50", result.text);
		Race.JumpBefore(95);
		Race.RunTo(104);
		Assert.Equal("2 x 50 = 100", result.text);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void FirstOverTheLineWins()
	{
		Game.Race(0);
		Race.JumpBefore(40);
		Game.WaitFor(Race.Ended);
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.Equal(1, Game.Count("[sound] AUDIENCECHEER"));
		Assert.True(Game.Player.GetComponent<Animator>().GetBool("Jump"));
		Assert.True(Game.Player.GetComponent<PlayerController>().LevelComplete);
		Assert.False(Game.Get<CanvasGroup>("Hud").blocksRaycasts);
		Assert.False(Game.Get<Image>("AIDot1").enabled);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
		Assert.Equal(2, UserPrefs.LevelsStars[0]);
		// The win pays 50 for the clean jump plus a completion reward of 2 stars × 100.
		Assert.Equal(50 + 200, UserPrefs.totalCoins);
		Assert.Equal(250, PlayerPrefs.GetInt("TotalCoins"));
		Game.Run("wait 3");
		Assert.True(Game.Get<Image>("MiddleStar").enabled);
		Assert.False(Game.Get<Image>("LeftStar").enabled);
		Game.Run("wait 5");
		Assert.Null(GameObject.Find("AIHorse1"));
		Assert.Equal(1, Game.Count("[ads] interstitial shown: LevelEnd"));
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 2)]
	[InlineData(3, 3)]
	public void StarsFollowTheShareOfCleanJumpsAndTheBestIsKept(int cleanJumps, int stars)
	{
		Game.Race(1);
		UserPrefs.LevelsStars[1] = 2;
		for (int i = 0; i < cleanJumps; i++)
			Race.JumpBefore(35 + 30 * i);
		Game.WaitFor(Race.Ended);
		// The completion reward is stars × 100 and each clean jump adds 50, so two clean jumps
		// give 2 × 50 + 2 × 100 = 300; the stored 2 stars are not lowered by a 1-star run.
		Assert.Equal(stars * 100, Constants.LEVEL_COMPLETE_REWARD);
		Assert.Equal(System.Math.Max(stars, 2), UserPrefs.LevelsStars[1]);
		Assert.Equal(cleanJumps * 50 + stars * 100, UserPrefs.totalCoins);
	}

	[Fact]
	public void AfterAnAIHorseHasCrossedItIsALoss()
	{
		Game.Race(1);
		// Holding slow run for the whole race lets a rival cross first; no jump is made, so no
		// coins are earned.
		Game.Run("send Hud onSlowRunBtnDown");
		Game.WaitFor(Race.Ended);
		Assert.NotNull(GameObject.Find("LevelFailed"));
		Assert.Null(GameObject.Find("LevelComplete"));
		Assert.Null(GameObject.Find("AIHorse1"));
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Equal(0, Game.Count("[sound] AUDIENCECHEER"));
		Game.Run("wait 1");
		Assert.Equal(1, Game.Count("[ads] interstitial shown: LevelEnd"));
	}

	[Fact]
	public void WoodenBlockTopplesWhenHit()
	{
		Game.Race(0);
		Assert.True(Game.Get<Rigidbody>("WoodenBlock").isKinematic);
		// The block stays kinematic until the player reaches it near z 16 and knocks it over.
		Race.RunTo(16);
		Assert.False(Game.Get<Rigidbody>("WoodenBlock").isKinematic);
		Assert.Equal(1, Game.Count("[GA] design Gameplay:Tutorial:WoodenBlockHit"));
	}

	[Fact]
	public void AmazonBuildSendsNoAnalytics()
	{
		Game.Start();
		// Set after Start, so the flag holds from the play click on, and neither the menu's nor
		// the race's design event is sent.
		UserPrefs.isAmazonBuild = true;
		Game.Run("send SelectionMenu onBtnClick btn_Play");
		Assert.Equal(0, Game.Count("[GA] design PlayerSelectionMenu:Play"));
		Assert.Equal(0, Game.Count("[GA] design GamePlay:LevelStart1"));
	}
}
