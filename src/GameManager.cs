using UnityEngine;

/// <summary>
/// Plays the game's sounds and keeps the current and previous game state.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum SoundState { NONE, BUTTONCLICKSOUND, AUDIENCECHEER, BEAGLESOUND, THREE, TWO, ONE, GOSOUND, DOOROPENING, NEIGHSOUND, UPGRADESOUND }
	public enum GameState { GAMEPLAY, TUTORIAL, PAUSEMENU, CAMERAROTATION, LEVELCOMPLETE, RATEUS, CRASHED, TIMEOVER }

	private GameState currentState = GameState.GAMEPLAY;
	private GameState previousState = GameState.GAMEPLAY;
	private AudioSource source;

	void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
	}

	/*
	 * Function:    ChangeState(SoundState sound)
	 * Call from:   External
	 * Parameters:  sound - the sound to play; NONE plays none
	 * Description: Plays the clip Resources/Sounds/<sound>.
	 */
	public void ChangeState(SoundState sound)
	{
		if (sound != SoundState.NONE)
		{
			source.PlayOneShot(Resources.Load("Sounds/" + sound) as AudioClip);
		}
	}

	/*
	 * Function:    ChangeState(SoundState sound, GameState state)
	 * Call from:   External
	 * Parameters:  sound - the sound to play, state - the new game state
	 * Description: Plays the sound; the current state becomes the previous one and state the current.
	 */
	public void ChangeState(SoundState sound, GameState state)
	{
		previousState = currentState;
		currentState = state;
		ChangeState(sound);
	}

	public GameState GetCurrentGameState()
	{
		return currentState;
	}

	public GameState GetPreviousGameState()
	{
		return previousState;
	}
}
