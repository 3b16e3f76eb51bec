/*
 * On a player collision, logs a design event and turns off kinematic mode so physics moves the
 * block.
 */
using UnityEngine;

public class DashBoard : MonoBehaviour 
{
	private Rigidbody body;
	void Start ()
	{
		body = GetComponent<Rigidbody>();
	}

	void OnCollisionEnter (Collision collide) 
	{
		if (collide.gameObject.CompareTag ("Player")) 
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:Tutorial:WoodenBlockHit");
			body.isKinematic = false;
		}
	}
}
