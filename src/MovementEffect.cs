using UnityEngine;

/// <summary>
/// Slides a HUD window from where it starts to targetPosition once bToa is set.
/// </summary>
public class MovementEffect : MonoBehaviour
{
	[HideInInspector] public bool bToa;
	public Vector3 targetPosition;
	// Units a second.
	public float speed = 400;

	void Update()
	{
		if (bToa)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, speed * Time.deltaTime);
		}
	}
}
