using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Runs the pre-race sequence for the current level. The camera flies through that level's preview
/// points, the screen fades to black, rivals are placed, then a countdown starts the race. Each
/// step is chained by Invoke delays.
/// </summary>
public class LevelsPreview : MonoBehaviour
{
	public Transform PreviewPointsMainParent;
	private Transform[] PreviewPointsParent;
	private Transform[] PointGroup;
	private Refrences refObj;
	private Transform MainCamera;
	private bool PlayPreview = false;
	private Vector3 TargetPosition;
	private Quaternion TargetRotation;
	public Image BlackImage;
	public Button ButtonSkip;
	public Text CountDownText;
	private int index ;
	public float[] cameraMovementSpeed;
	private float timer;
	public StableDoors[] stableDoors;
	public Image[] AIPlayerDots;
	public Transform Stable;
	public Transform StablePositionsPerLevelParent;
	private Transform[] StablePositionPerLevel;
	private int CurrentLevel;
	private FadeInOut fadeInOut;
	private EventHandler handle;
	private MovementEffect StatsWindows;

    /*
     * Function:    Awake()
     * Call from:   Unity lifecycle
     * Parameters:  -
     * Description: Initializes the preview scene, resets state, populates camera path, and sets camera/target properties.
     */
	void Awake()
	{
		// The level number is logged 1-based, so currentLevel 0 sends "GamePlay:LevelStart1".
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + (UserPrefs.currentLevel + 1));

		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
		StatsWindows = handle.gameObject.transform.FindChild("TopLeft").FindChild("Stats").GetComponentInParent<MovementEffect>();
		fadeInOut = gameObject.GetComponent<FadeInOut>();
		CountDownText.text = string.Empty;
		timer = 3f;
		index =0;
		refObj = gameObject.GetComponent<Refrences>();
		refObj.HideHud(0,false);
		MainCamera = Camera.main.transform;
		// PreviewPointsParent ends up with one point group per level, indexed by
		// UserPrefs.currentLevel. PreviewPerLevel reads it, so this must run first.
		PreviewPointsParent = refObj.GetPath(PreviewPointsMainParent,PreviewPointsParent);
		// This must come after MainCamera is assigned, because it snaps the camera onto the first
		// preview point.
		PreviewPerLevel();
		StablePositionPerLevel = refObj.GetPath(StablePositionsPerLevelParent,StablePositionPerLevel);
		StablerPosition();
		// SmoothFollow stays off during the flight so it does not move the camera as well;
		// PreviewToPlaySwitch turns it back on.
		Camera.main.GetComponent<SmoothFollow>().enabled = false;
		Invoke("PlayPreviewFunction",0.5f);
		// The camera already sits on point 0, so the first Update finds it in range and advances
		// straight to point 1.
		TargetPosition = PointGroup[index].position;
		TargetRotation = PointGroup[index].rotation;
		BlackImage.CrossFadeAlpha(0.0f,0.01f,true);
		CurrentLevel = UserPrefs.currentLevel;
	}

    /*
     * Function:    Start()
     * Call from:   Unity lifecycle
     * Parameters:  -
     * Description: Disables player controls at start.
     */
	void Start()
	{
		EnablePlayer(false);
	}

    /*
     * Function:    Update()
     * Call from:   Unity lifecycle
     * Parameters:  -
     * Description: Controls camera movement through preview path when PlayPreview is true.
     */
	void Update()
	{
		if(PlayPreview == true)
		{
			// cameraMovementSpeed needs an entry for every level index. It is in world units per
			// second.
			MainCamera.position = Vector3.MoveTowards(MainCamera.position,TargetPosition,Time.deltaTime * cameraMovementSpeed[CurrentLevel]);
			// A Slerp factor of deltaTime * 2 eases the turn, so the rotation approaches the
			// target without a fixed arrival time.
			MainCamera.rotation = Quaternion.Slerp(MainCamera.rotation,TargetRotation,Time.deltaTime * 2);

			// Arrival is checked against the current point with a 0.5 unit radius. MoveTowards
			// lands exactly on the target, so this always triggers eventually.
			if(Vector3.Distance(MainCamera.position,PointGroup[index].position) < 0.5f)
			{
				index++;
				// After the last point, index steps back by one so the lookup below stays in range
				// and keeps the final point as target.
				if(index == PointGroup.Length)
				{
					PlayPreview = false;
					index = index - 1;
					ButtonSkip.interactable = false;
					ButtonSkip.GetComponent<Image>().enabled = false;
					Invoke("SwitchToPlay",1f);
				}

				TargetPosition = PointGroup[index].position;
				TargetRotation = PointGroup[index].rotation;
			}
		}
	}

    /*
     * Function:    SwitchToPlay()
     * Call from:   Invoke / SkipButton
     * Parameters:  -
     * Description: Fades the screen to black and then transitions from preview to play.
     */
	void SwitchToPlay()
	{
		// The fade to black takes 0.5s and the switch waits 1s, so the swap to play happens behind
		// a fully black screen.
		BlackImage.CrossFadeAlpha(1f,0.5f,true);
		Invoke("PreviewToPlaySwitch",1f);
	}

    /*
     * Function:    PlayPreviewFunction()
     * Call from:   InvokeMethod
     * Parameters:  -
     * Description: Sets PlayPreview to true and plays beagle sound.
     */
	void PlayPreviewFunction()
	{
		PlayPreview = true;
		Invoke("BeagleSound",0.5f);
	}

    /*
     * Function:    BeagleSound()
     * Call from:   InvokeMethod
     * Parameters:  -
     * Description: Changes the audio state to BEAGLESOUND via GameManager singleton.
     */
	void BeagleSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BEAGLESOUND);
	}

    /*
     * Function:    EnablePlayer(bool value)
     * Call from:   Start, StartRace
     * Parameters:  value - Whether to enable player controls.
     * Description: Enables or disables player controller, jump script, and animation.
     */
	void EnablePlayer(bool value)
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().enabled = value;
		GameObject.FindWithTag("Player").GetComponent<JumpOnSwipe>().enabled = value;
		GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Run",value);
	}

    /*
     * Function:    PreviewToPlaySwitch()
     * Call from:   Invoke
     * Parameters:  -
     * Description: Positions the AI horses, fades the black screen out, activates the camera follow script and starts the ReadySteadyGo countdown.
     */
	void PreviewToPlaySwitch()
	{
		AssignPositionToAIHorses();
		BlackImage.CrossFadeAlpha(0.0f,0.5f,true);
		Camera.main.GetComponent<SmoothFollow>().enabled = true;
		Invoke("ReadySteadyGo",0.5f);
		// Stores the device's current sideways tilt as PlayerController's reference value at the
		// moment play begins.
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().accelerometerRefrenceVal=Input.acceleration.x;
	}

    /*
     * Function:    ReadySteadyGo()
     * Call from:   Invoke
     * Parameters:  -
     * Description: Starts the countdown coroutine to begin the race.
     */
	void ReadySteadyGo()
	{
		StartCoroutine(CountDownToRace());
	}

    /*
     * Function:    CountDownToRace()
     * Call from:   ReadySteadyGo
     * Parameters:  -
     * Description: Coroutine that displays 3-2-1-Go countdown with audio and animation, then starts the race.
     */
	IEnumerator CountDownToRace()
	{
		// Timeline from here: "3" at 1s, "2" at 2s, "1" at 3s, "Go" with race start at 4s, text
		// cleared at 4.5s.
		yield return new WaitForSeconds(1f);
		// By now the 0.5s fade-out from PreviewToPlaySwitch has long finished, so the overlay can
		// be turned off.
		BlackImage.gameObject.SetActive(false);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THREE);
		CountDownText.text = "3" ;
		CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
		yield return new WaitForSeconds(1f);
		CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TWO);
		CountDownText.text = "2" ;
		yield return new WaitForSeconds(1f);
		CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ONE);
		CountDownText.text =  "1";
		yield return new WaitForSeconds(1f);
		// The HUD returns and fades in on the same beat as "Go".
		refObj.HideHud(1,true);
		fadeInOut.CrossFade(handle.Text,handle.Images,1f,1f);
		CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GOSOUND);
		CountDownText.text = "Go" ;
		StartRace();
		yield return new WaitForSeconds(0.5f);
		StatsWindows.bToa = true;
		CountDownText.text = string.Empty;
    }

    /*
     * Function:    StartRace()
     * Call from:   CountDownToRace
     * Parameters:  -
     * Description: Enables player, runs AI horses, enables AI map dots, and opens stable doors; on level 0 starts the tutorial pop-ups.
     */
	void StartRace()
	{
		EnablePlayer(true);
		RunAIHorses();
		EnableAIMapDots();
		StableDoorOpeneing();
		if (UserPrefs.currentLevel == 0)
			handle.ShowSpeedUpPopUp();
	}

    /*
     * Function:    RunAIHorses()
     * Call from:   StartRace
     * Parameters:  -
     * Description: Activates run state on all AI horses.
     */
	void RunAIHorses()
	{
		if(refObj.AIHorses.Length > 0)
		{
			for(int i = 0; i < refObj.AIHorses.Length; i++)
			{
				refObj.AIHorses[i].GetComponent<AIHorse>().Run = true;
				refObj.AIHorses[i].GetComponent<Animator>().SetBool("Run",true);
			}
		}
	}

    /*
     * Function:    AssignPositionToAIHorses()
     * Call from:   PreviewToPlaySwitch
     * Parameters:  -
     * Description: Assigns horse positions relative to the player based on player direction angle.
     */
	void AssignPositionToAIHorses()
	{
		if(refObj.AIHorses.Length > 0)
		{
			for(int i = 0; i < refObj.AIHorses.Length; i++)
			{
			   // Rivals heading within 50 degrees of 0 (Euler angles read 310 to 360 on the left)
			   // start 2 units behind their first path point along this object's forward. Rivals
			   // in the 100 to 250 band start 2 units ahead. Any other heading leaves them where
			   // they are. The height is always set to 0.
			   if(refObj.Player.transform.localEulerAngles.y >= 310f || refObj.Player.transform.localEulerAngles.y <= 50f)
			   {
					refObj.AIHorses[i].transform.localPosition = new  Vector3(refObj.AIHorses[i].GetComponent<AIHorse>().HorsePath[0].localPosition.x ,0f , refObj.AIHorses[i].GetComponent<AIHorse>().HorsePath[0].localPosition.z) - transform.forward *2;
			   }
			   else  if(refObj.Player.transform.localEulerAngles.y >= 100f && refObj.Player.transform.localEulerAngles.y <= 250f)
			   {
				refObj.AIHorses[i].transform.localPosition = new  Vector3(refObj.AIHorses[i].GetComponent<AIHorse>().HorsePath[0].localPosition.x ,0f , refObj.AIHorses[i].GetComponent<AIHorse>().HorsePath[0].localPosition.z) + transform.forward *2;
			   }
			}
		}
	}

    /*
     * Function:    SkipButton()
     * Call from:   UI Button OnClick (click/touch)
     * Parameters:  -
     * Description: Skips the preview and transitions to gameplay.
     */
	public void SkipButton()
	{
		// Clearing PlayPreview, and cancelling the delayed start that would set it again, stops
		// Update from moving the camera. The button is hidden so it cannot start the switch a
		// second time.
		CancelInvoke("PlayPreviewFunction");
		PlayPreview = false;
		ButtonSkip.interactable = false;
		ButtonSkip.GetComponent<Image>().enabled = false;
		SwitchToPlay();
	}

    /*
     * Function:    StableDoorOpeneing()
     * Call from:   StartRace
     * Parameters:  -
     * Description: Plays door-opening sound and opens all stable doors.
     */
	void StableDoorOpeneing()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DOOROPENING);
		for(int i = 0; i < stableDoors.Length; i++)
		{
			stableDoors[i].openDoor = true;
		}
	}

    /*
     * Function:    StablerPosition()
     * Call from:   Awake
     * Parameters:  -
     * Description: Sets the stable position and rotation for the current level.
     */
	void StablerPosition()
	{
		// StablePositionPerLevel needs an entry for every level index.
		Stable.position = StablePositionPerLevel[UserPrefs.currentLevel].position;
		Stable.rotation = StablePositionPerLevel[UserPrefs.currentLevel].rotation;
	}

    /*
     * Function:    PreviewPerLevel()
     * Call from:   Awake
     * Parameters:  -
     * Description: Loads the camera path points for the current level and sets initial camera position/rotation.
     */
	void PreviewPerLevel()
	{
		// Replaces PointGroup with the current level's points. Later index lookups assume at least
		// one point.
		PointGroup = refObj.GetPath(PreviewPointsParent[UserPrefs.currentLevel],PointGroup);
		MainCamera.position  = PointGroup[0].position;
		MainCamera.rotation = PointGroup[0].rotation;
	}

    /*
     * Function:    EnableAIMapDots()
     * Call from:   StartRace
     * Parameters:  -
     * Description: Enables all AI player dot images on the minimap.
     */
	void EnableAIMapDots()
	{
		for(int i = 0; i < AIPlayerDots.Length; i++)
		{
			AIPlayerDots[i].enabled = true;
		}
	}
}
