using UnityEngine;

/// <summary>
/// Holds the reward effect prefab that upgrades and free coins show.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
	public GameObject Effect;

	public void InstantiateEffect()
	{
		Instantiate(Effect);
	}
}
