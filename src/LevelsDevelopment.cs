/*
 * Spawns the player from Resources on Awake, then instantiates and activates the level prefab
 * chosen by the saved current level index.
 */
using UnityEngine;

public class LevelsDevelopment : MonoBehaviour 
{
	public	GameObject[]	AllLevelsData;
	private	GameObject		CurrentLevelData;

	void Awake () 
	{
		Instantiate (Resources.Load ("Player/Player"));
		GetData ();
	}

	void Update () 
	{
	}

	void GetData ()
	{
		#region Load Current Level Data

		CurrentLevelData = Instantiate (AllLevelsData[UserPrefs.currentLevel] ,Vector3.zero , Quaternion.identity) as GameObject;
		CurrentLevelData.SetActive (true);

		#endregion
	}
}
