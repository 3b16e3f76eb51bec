using UnityEngine;

/// <summary>
/// Ends the race: the level-complete panel with its stars and reward, or the level-failed panel.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public GameObject LevelCompletePanel;
	public GameObject LevelFailPanel;

	public void LevelComplete()
	{
		// Shown first: ShowStars finds the panel by its tag.
		LevelCompletePanel.SetActive(true);
		GetComponent<StarsPerLevel>().ShowStars();
		UserPrefs.totalCoins += Constants.LEVEL_COMPLETE_REWARD;
		UserPrefs.Save();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.LEVELCOMPLETE);
	}

	public void LevelFail()
	{
		LevelFailPanel.SetActive(true);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CRASHED);
	}
}
