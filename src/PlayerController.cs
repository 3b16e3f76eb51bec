using UnityEngine;

/// <summary>
/// Runs the player's horse forward at translateSpeed and steers it by the device's sideways tilt,
/// measured from the tilt held when play began. The HUD's run buttons set the speed that
/// EventHandler computes.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float translateSpeed = 10;
	// Degrees a second of turn for a tilt of 1.
	public float turnSpeed = 100;
	[HideInInspector] public bool LevelComplete;
	[HideInInspector] public PlayerAnimation playerAnimation;
	[HideInInspector] public Rigidbody playerRigidbody;
	[HideInInspector] public BoxCollider playerCollider;
	[HideInInspector] public float accelerometerRefrenceVal;

	private EventHandler handle;

	void Awake()
	{
		playerAnimation = GetComponent<PlayerAnimation>();
		playerRigidbody = GetComponent<Rigidbody>();
		playerCollider = GetComponent<BoxCollider>();
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
	}

	void Update()
	{
		if (LevelComplete)
			return;
		float turn = (Input.acceleration.x - accelerometerRefrenceVal) * turnSpeed * Time.deltaTime;
		transform.rotation = transform.rotation * Quaternion.Euler(0, turn, 0);
		transform.position += transform.forward * translateSpeed * Time.deltaTime;
	}

	public void onFastRunBtnDown()
	{
		translateSpeed = handle.fastBtnSpeed;
		playerAnimation.SetRunState("FastRun");
	}

	public void onSlowBtnRunDown()
	{
		translateSpeed = handle.slowBtnSpeed;
		playerAnimation.SetRunState("SlowRun");
	}

	public void onFastRunBtnUp()
	{
		translateSpeed = handle.originalSpeed;
		playerAnimation.SetRunState("Run");
	}

	public void onSlowRunBtnUp()
	{
		translateSpeed = handle.originalSpeed;
		playerAnimation.SetRunState("Run");
	}
}
