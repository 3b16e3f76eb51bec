using UnityEngine;

/// <summary>
/// The panel offering a video to skip a locked level; shows its ad-failed panel when no ad comes.
/// </summary>
public class LockedLevelSkip : MonoBehaviour
{
	public GameObject AdFailPanel;

	public void DisplayAdFailPanel()
	{
		AdFailPanel.SetActive(true);
	}
}
