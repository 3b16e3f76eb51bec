using UnityEngine;

/// <summary>
/// Opens and closes the selection menu's stable doors through their Animator.
/// </summary>
public class SelectionMenuDoorsController : MonoBehaviour
{
	public void slide(bool open)
	{
		GetComponent<Animator>().SetBool("Open", open);
	}
}
