/*
 * Swings the object about Z at 120 degrees per second between about -30 and +30; each turn checks
 * a window (30–60, 300–330) because eulerAngles wraps into 0–360.
 */
using UnityEngine;

public class PE_UIShaker : MonoBehaviour {
	float RotateAmount = 45f;
	bool RotLeft = false;
	private float start;
	Transform Tr;

	// Use this for initialization
	void Start () {
		Tr = transform;
		start = transform.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (RotLeft) {
			Tr.Rotate(0, 0, 120 * Time.deltaTime);
			if (Tr.eulerAngles.z > 30f) {
				if (Tr.eulerAngles.z < 60f) {
					RotLeft = false;
				}
			}
		}
		else {
			Tr.Rotate(0, 0, -120 * Time.deltaTime);
			if (Tr.eulerAngles.z < 330f) {
				if (Tr.eulerAngles.z > 300f) {
					RotLeft = true;
				}
			}
		}
	}
}
