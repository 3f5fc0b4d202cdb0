/*
 * Fades a full-screen Image's alpha and keeps itself enabled only while a fade runs. StartFadeIn
 * raises alpha by FadeSpeed/2 per frame up to 1 and sets FadingInDone, which GrillManager's finish
 * coroutine waits on; StartFadeOut lowers it by FadeSpeed*2 and hides the image at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {
	public Image Fader;
	public float FadeSpeed = 0.1f;
	public bool FadingIn = false;
	public bool FadingOut = false;
	public bool StartWithFadeOut = true;
	public bool StartFadedIn = false;

	public bool FadingInDone = false;
	public bool FadingOutDone = false;

	Color FC;

	// Use this for initialization
	void Start () {
		this.enabled = false;
		FC = Fader.color;
		FC.a = 0;

		// With StartWithFadeOut the scene opens covered and clears at once.
		if (StartWithFadeOut == true) {
			FC.a = 0.99f;
			Fader.color = FC;
			StartFadeOut();
		}

		if (StartFadedIn == true) {
			FC.a = 0.99f;
			Fader.color = FC;
		}

		Fader.color = FC;
	}

	public void StartFadeIn() {
		FadingIn = true;
		FadingOut = false;
		FadingInDone = false;
		FadingOutDone = false;
		Fader.enabled = true;
		this.enabled = true;
	}

	public void StartFadeOut() {
		FadingIn = false;
		FadingOut = true;
		FadingInDone = false;
		FadingOutDone = false;
		Fader.enabled = true;
		this.enabled = true;
	}

	public void SetAlphaZero() {
		FC = Fader.color;
		FC.a = 0;
		Fader.color = FC;
		FadingOutDone = true;
		FadingIn = false;
		FadingOut = false;
		Fader.enabled = false;
		this.enabled = false;
	}
	// Update is called once per frame
	void Update () {
		FC = Fader.color;
		if (FadingIn) {
			// With FadeSpeed 0.1, a fade-in from 0 takes about 20 frames and a fade-out from 0.99
			// takes 5.
			FC.a += FadeSpeed/2;
		}
		if (FadingOut) {
			FC.a -= FadeSpeed*2;
		}
		Fader.color = FC;

		// FadedOut!
		if (FC.a <= 0 && FadingOut) {
			FadingOutDone = true;
			FadingIn = false;
			FadingOut = false;
			Fader.enabled = false;
			this.enabled = false;
		}
		// FadedIn!
		if (FC.a >= 1 && FadingIn) {
			FadingInDone = true;
			FadingIn = false;
			FadingOut = false;
			this.enabled = false;
		}
	}

	public void ShowAdvertisement() {
		Debug.Log ("SHOW ADVERTISEMENT!");
		AdsHandler.Instance.LoadAd();

		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.LogEvent ("Ads", "Interstitial", "Called", 1);
		}
	}
}
