/*
 * Fades this object's child images and texts in shortly after start, using the FadeInOut component
 * on the object tagged Referrer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeObject : MonoBehaviour {

	private Image[] Images;
	private Text[] Text;
	private FadeInOut fadeInOut;

	void Awake () {
		Images = GetComponentsInChildren<Image> ();
		Text = GetComponentsInChildren<Text> ();
		fadeInOut = GameObject.FindWithTag ("Referrer").GetComponent<FadeInOut> ();
	}

	// Use this for initialization
	void Start () {
		fadeInOut.CrossFade (Text, Images, 0, 0);
		Invoke ("FadeIn", .2f);
	}

	void FadeIn (){
		fadeInOut.CrossFade (Text, Images, 1, 1);
	}
}
