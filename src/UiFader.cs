using UnityEngine;
using UnityEngine.UI;

public class UiFader : MonoBehaviour {
	Image IMG;
	bool FadeIn = true;

	// Use this for initialization
	void Start () {
		IMG = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		Color C = IMG.color;
		if (!FadeIn) {
			C.a -= 0.0025f;
			if (C.a <= 0) {
				FadeIn = true;
			}
		}
		else {
			C.a += 0.0025f;
			// Pulses alpha between 0 and 0.1 in steps of 0.0025 per frame, so one way takes 40
			// frames.
			if (C.a >= 0.1) {
				FadeIn = false;
			}
		}
		IMG.color = C;
	}
}
