/*
 * Clickable ingredient source; GrillManager spawns a drag item from its types, or from the tray's
 * meat kind.
 */
using UnityEngine;

public class ProductBowl : MonoBehaviour {
	public GameObject Arrow;
	public GrillManager.AllTypes Type;
	public GrillManager.SecondaryType SecondaryType;
	public bool UseSecondaryTypeFromTray;

	// Use this for initialization
	void Start () {
	
	}
}
