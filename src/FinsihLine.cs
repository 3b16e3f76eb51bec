/*
 * Ranks arrivals at the finish trigger with one counter shared by the player and AI horses. The
 * player's arrival decides the result: a win with jump animation, effect and cheer sound only if
 * the count is 1, otherwise a fail, followed by HUD teardown and an ad. AI horses entering are
 * counted and destroyed.
 */
using UnityEngine;

public class FinsihLine : MonoBehaviour 
{

	private int PositionCount;	// Player Position in the race

	private GameOverManager GameOverObj;
	private Refrences RefObj;
	private Vector3 FinsihLinePosition;
	private FadeInOut fadeInOut;
	private EventHandler handle;

	private LevelsPreview previewObj;

	void Awake () 
	{
		PositionCount = 0;
		GameOverObj 	=	GameObject.FindWithTag ("Manager").GetComponent<GameOverManager>();
		RefObj 			=	GameObject.FindWithTag ("Manager").GetComponent<Refrences>();
		previewObj		= 	GameObject.FindWithTag ("Manager").GetComponent<LevelsPreview>();
		fadeInOut = GameObject.FindWithTag ("Manager").GetComponent<FadeInOut> ();
		handle = GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ();
	}

	void OnTriggerEnter (Collider collide)
	{
		if (collide.CompareTag ("Player")) 
		{
			// Incremented before LevelCompletionLogic so the player's own arrival is included;
			// first place reads 1.
			PositionCount++;
			LevelCompletionLogic();
			RefObj.Player.GetComponent<PlayerController>().LevelComplete = true;

			DisableAIMapDots();
		}
		if (collide.CompareTag("AIHorses"))
		{
			PositionCount++;
			collide.GetComponent<AIHorse>().DestroyHorse();
		}
	}

	void LevelCompletionLogic () 
	{
		if (PositionCount == 1) 
		{
			GameOverObj.LevelComplete ();
			WinningEffect();		
		}
		else if (PositionCount > 1) 
		{
			// For example, one AI horse already across makes the player's count 2, so the level
			// fails.
			GameOverObj.LevelFail ();
		}
		RefObj.HideHud (0,false);
		fadeInOut.CrossFade (handle.Text, handle.Images, 0, 0.5f);
		handle.PushButton.enabled = false;
		handle.EasyButton.enabled = false;
		handle.Invoke ("ShowAd", 0);
	}

	void WinningEffect ()
	{
		Invoke("PlayerJump",0);
		// Spawns the success effect two units ahead of the player along the finish line's forward
		// axis.
		FinsihLinePosition	=	RefObj.Player.transform.position + (transform.forward * 2);
		Instantiate (RefObj.LevelSucessfullEffect, FinsihLinePosition, Quaternion.identity);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.AUDIENCECHEER);
	}

	void DisableAIMapDots ()
	{
		for (int i = 0; i < previewObj.AIPlayerDots.Length; i++) 
		{
			previewObj.AIPlayerDots[i].enabled = false;
		}
	}

	void PlayerJump ()
	{
		RefObj.Player.GetComponent<Animator> ().SetBool ("Jump", true);
	}
}
