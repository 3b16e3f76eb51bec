using UnityEngine;

/// <summary>
/// Drives the player's Animator: the jump, and which run state (Run, FastRun, SlowRun) plays.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	private Animator animator;
	private string runState = "Run";

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void JumpAnimation()
	{
		animator.SetTrigger("Jump");
	}

	public void SetRunState(string state)
	{
		runState = state;
		animator.SetBool("FastRun", state == "FastRun");
		animator.SetBool("SlowRun", state == "SlowRun");
	}

	public bool GetCurrentAnimationState(string name)
	{
		return runState == name;
	}
}
