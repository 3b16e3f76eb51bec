using UnityEngine;

/// <summary>
/// The player's progress, held in statics. Save writes every saved value to PlayerPrefs and Load
/// reads them back; a first run gets 0 coins, stat levels 1, horse 0 unlocked and no stars.
/// currentLevel is the level being played and is not saved.
/// </summary>
public static class UserPrefs
{
	public static bool isAmazonBuild = false;
	public static bool isIgnoreAds;
	public static int currentLevel;
	public static int totalCoins;
	public static int playerID;
	public static int currentCameraControl;
	public static bool[] playerUnlockArray = { true, false, false, false, false };
	public static int[] LevelsStars = new int[24];
	public static bool[] LevelsAdUnlocked = new bool[24];

	// Stat levels 0 to 10, float so that a division by them is not an integer one.
	public static float Item1Speed = 1, Item1Stamina = 1, Item1Jump = 1;
	public static float Item2Speed = 1, Item2Stamina = 1, Item2Jump = 1;
	public static float Item3Speed = 1, Item3Stamina = 1, Item3Jump = 1;
	public static float Item4Speed = 1, Item4Stamina = 1, Item4Jump = 1;
	public static float Item5Speed = 1, Item5Stamina = 1, Item5Jump = 1;

	static readonly string[] Stats = { "Speed", "Stamina", "Jump" };

	/*
	 * Function:    Save()
	 * Call from:   External
	 * Parameters:  -
	 * Description: Writes every saved value to PlayerPrefs, the stat levels as ints under their field names.
	 */
	public static void Save()
	{
		PlayerPrefs.SetInt("TotalCoins", totalCoins);
		PlayerPrefs.SetInt("PlayerID", playerID);
		PlayerPrefs.SetInt("IgnoreAds", isIgnoreAds ? 1 : 0);
		for (int i = 0; i < playerUnlockArray.Length; i++)
			PlayerPrefs.SetInt("PlayerUnlock" + i, playerUnlockArray[i] ? 1 : 0);
		for (int i = 0; i < LevelsStars.Length; i++)
		{
			PlayerPrefs.SetInt("LevelStars" + i, LevelsStars[i]);
			PlayerPrefs.SetInt("LevelAdUnlocked" + i, LevelsAdUnlocked[i] ? 1 : 0);
		}
		for (int i = 1; i <= 5; i++)
			foreach (string stat in Stats)
				PlayerPrefs.SetInt("Item" + i + stat, (int)(float)typeof(UserPrefs).GetField("Item" + i + stat).GetValue(null));
		PlayerPrefs.Save();
	}

	/*
	 * Function:    Load()
	 * Call from:   External
	 * Parameters:  -
	 * Description: Reads back everything Save writes, with the first-run defaults for missing keys.
	 */
	public static void Load()
	{
		totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
		playerID = PlayerPrefs.GetInt("PlayerID", 0);
		isIgnoreAds = PlayerPrefs.GetInt("IgnoreAds", 0) == 1;
		for (int i = 0; i < playerUnlockArray.Length; i++)
			playerUnlockArray[i] = PlayerPrefs.GetInt("PlayerUnlock" + i, i == 0 ? 1 : 0) == 1;
		for (int i = 0; i < LevelsStars.Length; i++)
		{
			LevelsStars[i] = PlayerPrefs.GetInt("LevelStars" + i, 0);
			LevelsAdUnlocked[i] = PlayerPrefs.GetInt("LevelAdUnlocked" + i, 0) == 1;
		}
		GetItemPrefs();
	}

	/*
	 * Function:    GetItemPrefs()
	 * Call from:   Load, PlayerSkills
	 * Parameters:  -
	 * Description: Reads the 15 stat levels, level 1 where none is stored.
	 */
	public static void GetItemPrefs()
	{
		for (int i = 1; i <= 5; i++)
			foreach (string stat in Stats)
				typeof(UserPrefs).GetField("Item" + i + stat).SetValue(null, (float)PlayerPrefs.GetInt("Item" + i + stat, 1));
	}
}
