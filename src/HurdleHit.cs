using UnityEngine;

/// <summary>
/// Counts the player's hits on hurdle bars; PerfectJump reads and resets the count.
/// </summary>
public class HurdleHit : MonoBehaviour
{
	[HideInInspector] public int HurdleFallCount;

	void OnCollisionEnter(Collision collide)
	{
		if (collide.gameObject.CompareTag("Hurdle"))
		{
			HurdleFallCount++;
		}
	}
}
