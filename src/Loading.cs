using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	private Image[] Images;
	private Text[] Text;
	private FadeInOut fadeInOut;
	public Image AdsImage;

    /*
     * Function:    Awake()
     * Call from:   Unity lifecycle
     * Parameters:  -
     * Description: Initializes the loading screen with fade-in and optional ads image.
     */
	void Awake()
	{
		// The fade-in runs only in scenes at build index 1 or 2. The first CrossFade call uses
		// zeros, then the second runs over 0.4s.
		if(Application.loadedLevel == 1 || Application.loadedLevel == 2)
		{
			Images = gameObject.GetComponentsInChildren<Image>();
			Text = gameObject.GetComponentsInChildren<Text>();
			fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
			fadeInOut.CrossFade(Text,Images,0f,0f);
			fadeInOut.CrossFade(Text,Images,1f,0.4f);
		}
		// The ad image is set on every scene load and hidden when ads are ignored.
		if(UserPrefs.isIgnoreAds)
		{
			AdsImage.enabled = false;
		}
		else
		{
			AdsImage.enabled = true;
		}
	}
}
