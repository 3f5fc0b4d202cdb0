using UnityEngine;

public class UIAnim : MonoBehaviour {
	float RotateAmount = 45f;
	bool MoveUp = true;

	float tim = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		tim += Time.deltaTime;
		// Alternates the direction every second, moving one unit per frame, so the distance
		// covered depends on frame rate.
		if (tim > 1) {
			tim = 0;
			MoveUp = !MoveUp;
		}
		if (MoveUp) {
			transform.Translate(0, 1, 0, Space.Self);
		}
		else {
			transform.Translate(0, -1, 0, Space.Self);
		}
	}
}
