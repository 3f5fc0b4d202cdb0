/*
 * A grill item that bakes for BakingTime seconds and then switches to its cooked material, after
 * which GrillManager lets it be picked up. GrillSpotIndex links it to its spot's arrow, timer and
 * particles, with -1 meaning unlinked.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {
	public Material[] Mats;
	public GrillManager.SecondaryType Type;
	[HideInInspector]
	public bool Baking = false;
	[HideInInspector]
	public bool Baked = false;
	public float BakingTime = 5;
	public int GrillSpotIndex = -1;
	float tim = 0;

	MeshRenderer MR;
	GrillManager GM;

	void Awake() {
		// Update only runs while baking: StartBaking enables the component, and BakingComplete and
		// ResetItem disable it.
		this.enabled=false;
		GM = FindObjectOfType<GrillManager>();
		MR = this.GetComponent<MeshRenderer>();
		ResetItem();
	}

	public void Update() {
		if (Baking) {
			tim += Time.deltaTime;
			// With BakingTime 5 the item is done once about 5 seconds of frame time have added up.
			if (tim >= BakingTime) {
				BakingComplete();
			}
		}
	}

	public void StartBaking() {
		this.enabled = true;
		Baking = true;
		GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(true);
		GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(true);
	}

	public void BakingComplete() {
		this.enabled = false;
		Baking = false;
		Baked = true;
		tim  = 0;
		MR.material = Mats[1];
		GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);
		GM.AM.Play_BakingDone();
		Debug.Log("BakingComplete");
	}

	public void ResetItem() {
		if (GrillSpotIndex != -1) {
			GM.GrillSpots[GrillSpotIndex].GrillSpotArrow.SetActive(false);
			GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);			
			GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(false);
		}
		MR.material = Mats[0];
		this.enabled = false;
		Baking = false;
		Baked = false;
		tim  = 0;
		GrillSpotIndex = -1;
	}

	public void ShowItem() {
		this.gameObject.SetActive(true);
	}

	public void HideItem() {
		this.gameObject.SetActive(false);
	}
}
