/// <summary>
/// Values shared between the menu and the race.
/// </summary>
public static class Constants
{
	// The selected horse's view point, 4 - UserPrefs.playerID.
	public static int HorseIndex;
	// The hurdle count of each level's data, indexed by UserPrefs.currentLevel.
	public static int[] Hurdles_per_Level = { 2, 3 };
	// Coins for finishing a level: StarsPerLevel sets 100 a star.
	public static int LEVEL_COMPLETE_REWARD;
}
