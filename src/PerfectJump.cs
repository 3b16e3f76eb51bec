/*
 * Awards a perfect jump when the player leaves this trigger without having knocked a hurdle,
 * tracked by HurdleHit's fall count. Each award adds 50 coins, saves, updates the result text and
 * plays an animation; either way the trigger then disables itself so it counts once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerfectJump : MonoBehaviour
{
	private HurdleHit 		HurdleHitObj;
	private Refrences 		refObj;
	private Text			JumpsResult;
	private StarsPerLevel	Stars;

	void Start () 
	{
		Stars 		=	GameObject.FindWithTag ("Manager").GetComponent <StarsPerLevel>();
		refObj 		=	GameObject.FindWithTag ("Manager").GetComponent <Refrences>();

		JumpsResult =	GameObject.Find("ExcellentJumpsResult").GetComponent<Text>();
		JumpsResult.text = refObj.numberOfPerfectJumps + " x " + 50 + " = " + refObj.numberOfPerfectJumps * 50;
		HurdleHitObj	=	GameObject.FindWithTag ("Player").GetComponent <HurdleHit>();
	}

	void OnTriggerExit (Collider collide) 
	{
		if (collide.CompareTag("Player")) 
		{
			if (HurdleHitObj.HurdleFallCount == 0) 
			{
				Stars.PerfectJumpCount ++;	
				refObj.numberOfPerfectJumps++;
				JumpsResult.text = refObj.numberOfPerfectJumps + " x " + 50 + " = " + refObj.numberOfPerfectJumps * 50;
				UserPrefs.totalCoins += 50;
				UserPrefs.Save();
				 refObj.PerfectJumpImage.GetComponent<Animator>().SetTrigger("PerfectJump");
			}
			else 
			{
				// Resets the fall count so the next hurdle starts clean.
				HurdleHitObj.HurdleFallCount = 0;
			}
			gameObject.GetComponent<BoxCollider>().enabled = false;	
		}
	}
	
}
