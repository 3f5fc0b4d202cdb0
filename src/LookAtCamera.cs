using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	public Transform LOOK;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// LookAt points the forward axis at the target; the 180° turn makes the back face it
		// instead.
		transform.LookAt (LOOK, Vector3.up);
		transform.Rotate (0, 180, 0);
	}
}
