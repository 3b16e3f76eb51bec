/*
 * Holds the scene references for a race level. Awake keeps only the current level's map points
 * active. Start finds the player and AI horses, then moves the player to that level's start
 * transform. AI horses claim their progress bars one at a time, and Update shows the player's
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;
// This Script Script contains real time Referances in Scene
public class Refrences : MonoBehaviour {
	
	[HideInInspector]public GameObject Player;
	private PlayerController playerBody;
	[HideInInspector] public GameObject[] AIHorses;
	public Image WrongWayImage;
	public Image PerfectJumpImage;

	public Transform MapPointsMainParent;
	[HideInInspector] public Transform[] MapPointsParent;

	public Scrollbar PlayerDistancebar;
	public Scrollbar[] AIHorsesbar;
	private int ScrollbarCount;
	public GameObject LevelSucessfullEffect;

	public Transform PlayerPositionPerLevelParent;
	private Transform[] PlayerPositionPerLevel;
    public CanvasGroup HudCanvas;
	public int numberOfPerfectJumps;
	Button b;
    public Text CurrentSpeed;
    int speed;

	void Awake()
	{
		WrongWayImage.enabled = false;
		numberOfPerfectJumps = 0;
		// Only the map-point group whose child index matches UserPrefs.currentLevel stays active.
		MapPointsParent = GetPath (MapPointsMainParent, MapPointsParent);
		for(int i = 0; i<MapPointsParent.Length; i++)
		{
			if(i!=UserPrefs.currentLevel)
			MapPointsParent[i].gameObject.SetActive(false);
		}
		// Starts at -1 so the first GetAIHorseScrollBar call pre-increments to index 0.
		ScrollbarCount = -1;

	}

	void Start () 
	{
		Player = GameObject.FindWithTag ("Player");
		playerBody = Player.GetComponent<PlayerController> ();
		AIHorses = GameObject.FindGameObjectsWithTag ("AIHorses");
		PlayerPositionPerLevelFunction ();
	}

	public Transform [] GetPath(Transform Parent, Transform []childs)
	{
		// The passed array is replaced, never filled; callers must use the returned array.
		childs = new Transform[Parent.childCount];
		for(int i = 0;i<Parent.childCount;i++)
		{
			childs[i] = Parent.GetChild(i);
		}
		return childs;
	}
	private void PlayerPositionPerLevelFunction()
	{

		PlayerPositionPerLevel = GetPath (PlayerPositionPerLevelParent, PlayerPositionPerLevel);
		// Start-point children are indexed by level, so level 2 uses the third child.
		Player.transform.position = PlayerPositionPerLevel [UserPrefs.currentLevel].position;
		Player.transform.rotation = PlayerPositionPerLevel [UserPrefs.currentLevel].rotation;
	}
    public void HideHud(int number, bool value)
    { 
         HudCanvas.blocksRaycasts = value;
   }
   public Scrollbar GetAIHorseScrollBar()
	{
		// Each call hands out the next bar in order and activates it; calls beyond
		// AIHorsesbar.Length go out of range.
		ScrollbarCount++;
		AIHorsesbar [ScrollbarCount].gameObject.SetActive (true);
		return AIHorsesbar [ScrollbarCount];
	}

	void Update(){
		speed = (int)Mathf.Round (playerBody.translateSpeed);
        // Rounds translateSpeed and then doubles it, e.g. 12.6 becomes 13 and is shown as "26
        // Km/h".
        CurrentSpeed.text = (speed*2) + " Km/h";
	}
}
