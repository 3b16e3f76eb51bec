using UnityEngine;

/// <summary>
/// An upward swipe jumps the player as the HUD jump button does.
/// </summary>
public class JumpOnSwipe : MonoBehaviour
{
	// Pixels upward that make a swipe.
	public float minSwipeDistance = 50;

	private Vector3 swipeStart;
	private EventHandler handle;

	void Awake()
	{
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			swipeStart = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0) && Input.mousePosition.y - swipeStart.y > minSwipeDistance)
		{
			handle.onJumpBtnClick();
		}
	}
}
