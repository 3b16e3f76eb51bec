using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-complete panel's stars, hidden until StarsPerLevel shows them.
/// </summary>
public class LevelCompleteListener : MonoBehaviour
{
	public Image RightStar;
	public Image MiddleStar;
	public Image LeftStar;

	void Awake()
	{
		RightStar.enabled = false;
		MiddleStar.enabled = false;
		LeftStar.enabled = false;
	}
}
