using UnityEngine;

/// <summary>
/// A stable door at the start: once openDoor is set it swings to openAngle.
/// </summary>
public class StableDoors : MonoBehaviour
{
	[HideInInspector] public bool openDoor;
	public float openAngle = 90;

	void Update()
	{
		if (openDoor)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, openAngle, 0), Time.deltaTime * 2);
		}
	}
}
