using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
	/*
	 * Function:    CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	 * Call from:   External
	 * Parameters:  texts, images - what fades, alpha - the end alpha, duration - seconds, 0 for at once
	 * Description: Fades each text and image to alpha, on unscaled time so a pause does not hold it.
	 */
	public void CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	{
		foreach (Text text in texts)
		{
			text.CrossFadeAlpha(alpha, duration, true);
		}
		foreach (Image image in images)
		{
			image.CrossFadeAlpha(alpha, duration, true);
		}
	}
}
