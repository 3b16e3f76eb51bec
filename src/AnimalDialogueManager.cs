using UnityEngine;

/// <summary>
/// Exposes BtnOnClick for a UI Button OnClick binding.
/// </summary>
public class AnimalDialogueManager : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

    /*
     * Function:    BtnOnClick()
     * Call from:   UI Button OnClick (click/touch)
     * Parameters:  -
     * Description: Handles dialogue button click. Currently empty.
     */
	public void BtnOnClick()
	{
		
	}
}
