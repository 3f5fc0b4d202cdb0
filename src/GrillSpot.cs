/*
 * One cooking position on the grill; CurrentItemType None means free, and Grill_AddItem fills it
 * through ActivateItem.
 */
using UnityEngine;

public class GrillSpot : MonoBehaviour {
	public GrillManager.SecondaryType CurrentItemType;

	public ItemInfo[] ItemsInSpot;

	public GameObject GrillSpotArrow;
	public GameObject GrillSpotTimer;

	public ParticleSystem PS;

	/// <summary>
	/// Shows only the child item whose Type matches and stores this spot's index on it before
	/// StartBaking, which reads that index.
	/// </summary>
	public void ActivateItem(int Index, GrillManager.SecondaryType Type) {
		CurrentItemType = Type;
		for (int i = 0; i < ItemsInSpot.Length; i++) {
			ItemsInSpot[i].gameObject.SetActive(false);

			if (ItemsInSpot[i].Type == Type) {
				ItemsInSpot[i].gameObject.SetActive(true);
				ItemsInSpot[i].GrillSpotIndex = Index;
				ItemsInSpot[i].StartBaking();
			}
		}
	}

	public void ResetGrillSpot() {
		CurrentItemType = GrillManager.SecondaryType.None;
	}
}
