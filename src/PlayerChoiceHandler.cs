/*
 * Drives a character-selection menu: a camera glides between view points, one per selectable
 * character, and the price, upgrade, name and skill displays are refreshed for the chosen one.
 * Awake gathers the character objects and view points from the scene, and Start maps the saved
 * player ID onto a view-point index. Next and previous clicks move that index and the player ID in
 * opposite directions, close the doors, and let Update reopen them once the camera arrives. The
 * selection is kept in the shared UserPrefs.playerID and Constants.HorseIndex values, which other
 * components also read.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerChoiceHandler : MonoBehaviour {

    GameObject playerContainer;
    GameObject[] players;
    public PlayerBuyController buyController;
	Text DogDescription;
	public Image PlayerNameImage;
  public Sprite[] PlayerNamesTexture;
  public GameObject[] DogName;
  Transform MainCamera;
  int NumberofPlayers;
  Transform[] HorseViewPoints;
  Transform HorseViewPointsParent;
  SelectionMenuDoorsController doorsController;
  public GameObject nextArrow;
  public GameObject preArrow;
  bool isSliding;
  /// <summary>
  /// Set when the doors have been opened for the current view point, so Update calls slide(true)
  /// only once per arrival; index changes clear it.
  /// </summary>
  bool slideDoor;
  /// <summary>
  /// Each frame the camera closes deltaTime times this share of the gap, e.g. at 60 fps about 3.3%
  /// of the remaining distance.
  /// </summary>
  float lerp_factor = 2f;
  void Awake()
  {
    doorsController = FindObjectOfType<SelectionMenuDoorsController>();
    NumberofPlayers = GameObject.Find("MenuPlayers").transform.childCount;
    playerContainer = GameObject.Find("MenuPlayers");
    players = new GameObject[NumberofPlayers];
    for (int i = 0; i < NumberofPlayers; i++)
      players[i] = playerContainer.transform.GetChild(i).gameObject;
    GetHorseViewPoints();
    MainCamera = Camera.main.transform;
    InvokeRepeating("playNeighSound", 2f,8f);
  }
	void Start () {
    UserPrefs.Load();
		buyController = GetComponent<PlayerBuyController>();
    if (UserPrefs.playerID == 0)
    {
		preArrow.SetActive(false);
    }
    if (UserPrefs.playerID == 4)
    {
		nextArrow.SetActive(false);
    }
    // View points run opposite to player IDs: player 0 uses view point 4, and player 4 uses view
    // point 0.
    Constants.HorseIndex = 4 - UserPrefs.playerID;
    buyController.setBuyPanel();
    buyController.setUpgradePanel();
		PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
		gameObject.GetComponent<PlayerSkills>().Evolve();
  }
    void Update()
  {
    MainCamera.position = Vector3.Lerp(MainCamera.position, HorseViewPoints[Constants.HorseIndex].position, Time.deltaTime * lerp_factor);
    MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, HorseViewPoints[Constants.HorseIndex].rotation, Time.deltaTime * lerp_factor);
    // The doors open only once the camera is within 0.5 units on x of the target; the y and z axes
    // are not checked.
    if (MainCamera.position.x > (HorseViewPoints[Constants.HorseIndex].position.x - .5f) && (MainCamera.position.x < (HorseViewPoints[Constants.HorseIndex].position.x + .5f)))
    {
      if (!slideDoor)
      {
        doorsController.slide(true);
        slideDoor = true;
      }
    }
  }
	/// <summary>
	/// Hides every character and stores the chosen ID; setPlayerOnScreen must follow to show the
	/// new one.
	/// </summary>
	public void onBtnClick(int playerNum)
	{
    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		for (int i = 0; i < players.Length; i++)
		{
			players[i].SetActive(false);
		}
        UserPrefs.playerID = playerNum;
		buyController.setBuyPanel();//Change BuyPanel According to Player ID
	}
	public void setPlayerOnScreen()
	{
		players[UserPrefs.playerID].SetActive(true);
    // Only the name object whose index equals the player ID stays active.
    for (int i = 0; i < DogName.Length; i++)
    {
      if (i == UserPrefs.playerID)
      {
        DogName[i].SetActive(true);
      }
      else
        DogName[i].SetActive(false);
    }
    SetDogDescription();
	}

	public void SetDogDescription()
	{
		DogDescription = GameObject.FindGameObjectWithTag("DogDescription").GetComponent<Text>();
		// IDs outside 0–3 leave the existing description text as it is.
		switch(UserPrefs.playerID)
		{
			case 0:
				DogDescription.text = "A Primary Choice For Police Officers!";
				break;

			case 1:
				DogDescription.text = "Powerful And Reliable!!";
				break;

			case 2:
				DogDescription.text = "An All Rounder Breed Suitable For Any Task";
				break;

			case 3:
				DogDescription.text = "Don't Be Fooled By Its Looks!!";
				break;
		}
	}
  public void IncrementIndex()
  {
    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    // HorseIndex 0 is the last stop. Stepping from 1 to 0 hides the next arrow, because no further
    // step is possible.
    if (Constants.HorseIndex > 0)
    {
      if (Constants.HorseIndex == 1)
      {
        nextArrow.SetActive(false);
      }
		preArrow.SetActive(true);
      doorsController.slide(false);
		UserPrefs.playerID ++;
      slideDoor = false;
		PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
		buyController.setBuyPanel();
		buyController.setUpgradePanel();
		Constants.HorseIndex --;
		gameObject.GetComponent<PlayerSkills>().Evolve();
    }
  }
  public void DecrementIndex()
  {
    if (Constants.HorseIndex < (NumberofPlayers-1))
    {
      // Stepping to NumberofPlayers-1 reaches the first player ID, so the previous arrow is
      // hidden.
      if (Constants.HorseIndex == NumberofPlayers - 2)
      {
        preArrow.SetActive(false);
      }
		nextArrow.SetActive(true);
      doorsController.slide(false);
		UserPrefs.playerID--;
      slideDoor = false;
      PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
		buyController.setBuyPanel();
		buyController.setUpgradePanel();
		Constants.HorseIndex++;
		gameObject.GetComponent<PlayerSkills>().Evolve();
    }
  }
  public void GetHorseViewPoints()
  {
    HorseViewPointsParent = GameObject.Find("HorseViewPoints").transform;
    HorseViewPoints = new Transform[HorseViewPointsParent.childCount];
    for (int i = 0; i < HorseViewPoints.Length; i++)
    {
      HorseViewPoints[i] = HorseViewPointsParent.GetChild(i);
    }
  }
  void playNeighSound()
  {
    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
  }

}
