using UnityEngine;

public class UIRotation : MonoBehaviour {
	float RotateAmount = 45f;
	bool RotLeft = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (RotLeft) {
			transform.Rotate(0, 0, 80 * Time.deltaTime);
			// Swings between about 70° and 110° local z at 80°/s.
			if (transform.localEulerAngles.z > 110f) {
				RotLeft = false;
			}
		}
		else {
			transform.Rotate(0, 0, -80 * Time.deltaTime);
			if (transform.localEulerAngles.z < 70f) {
				RotLeft = true;
			}
		}
	}
}
