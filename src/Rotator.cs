/*
 * Turns the object by Speed degrees per frame about the chosen local axes, optionally reversing
 * every PingPongTime and starting after a random pause.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public float Speed = 1f;
	public bool RotateX = false;
	public bool RotateY = false;
	public bool RotateZ = false;

	public bool PingPong = false;
	public float PingPongTime = 1f;
	public bool Rotleft = false;
	float tim = 0;
	public bool RandomWait = false;
	float RandomWaitTimer = 0;
	float RandomWaitTime = 0;

	// Use this for initialization
	void Start () {
		if (PingPong) {
			// Starting halfway makes the first reversal come after half a period, e.g. at 0.5 then
			// every 1 with PingPongTime 1, so the swing centres on the start angle.
			tim = PingPongTime/2;
		}

		// Used only when RandomWait is set, as a one-off delay of 0 to 2 seconds.
		RandomWaitTime = Random.Range (0f,2f);
	}
	
	// Update is called once per frame
	void Update () {

		if (RandomWait) {
			RandomWaitTimer += Time.deltaTime;
			if (RandomWaitTimer > RandomWaitTime) {
				RandomWaitTimer = 0;
				RandomWait = false;
			}
		}

		if (RandomWait) {
			return;
		}

		if (PingPong) {
			tim += Time.fixedDeltaTime;
			if (tim > PingPongTime) {
				tim = 0;
				Rotleft = !Rotleft;
			}
		}

		if (RotateX) {
			if (Rotleft) {
				this.transform.Rotate(Speed,0,0, Space.Self);
			}
			else {
				this.transform.Rotate(-Speed,0,0, Space.Self);
			}
		}

		if (RotateY) {
			if (Rotleft) {
				this.transform.Rotate(0,Speed,0, Space.Self);
			}
			else {
				this.transform.Rotate(0,-Speed,0, Space.Self);
			}
		}
		
		if (RotateZ) {
			if (Rotleft) {
				this.transform.Rotate(0,0,Speed, Space.Self);
			}
			else {
				this.transform.Rotate(0,0,-Speed, Space.Self);
			}
		}
	}
}
