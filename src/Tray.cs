/*
 * A tray prefab that slides along -Z at one unit per second, stops once past z 4.5 and waits until
 * CheckSideOrders reports all side orders added or TrayFailed runs, both of which re-enable it.
 * Below z 2 it tells the current customer to move, asks GrillManager for the next customer and
 * destroys itself.
 */
using UnityEngine;

public class Tray : MonoBehaviour {

	public OrderItemInfo[] SideOrder;
	public OrderItemInfo[] DrinkOrder;
	public OrderItemInfo[] Burger;

	public OrderItemInfo[] SideOrders = new OrderItemInfo[1];
	public GrillManager.SecondaryType MeatType;

	public bool TrayInPlace = false;
	GrillManager GM;
	// Tray has Failed!
	bool TrayIsFailed = false;

	// Use this for initialization
	void Start () {

		// The first Baked_Product slot supplies MeatType, which bowls flagged
		// UseSecondaryTypeFromTray hand out.
		for (int i = 0; i < Burger.Length; i++) {
			if (Burger[i].Type == GrillManager.AllTypes.Baked_Product) {
				MeatType = Burger[i].SecondaryType;
				break;
			}
		}

		GM = FindObjectOfType<GrillManager>();

		// One drink is drawn at random as the only side order; the int Random.Range never returns
		// DrinkOrder.Length.
		SideOrders[0] = DrinkOrder[Random.Range(0,DrinkOrder.Length)]; 

		CheckMainCourse();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0,0,-1 * Time.deltaTime,Space.World);
		// Once in place, the else branch is reached only after re-enabling, so a tray stops just
		// once.
		if (transform.position.z < 4.5f && TrayInPlace == false) {
			TrayInPlace = true;
			this.enabled = false;
		}
		else {
			if (transform.position.z < 2f) {
				if (GM.CurrentCustomer != null) {
					GM.CurrentCustomer.StartMoving();
				}
				GM.SpawnCustomer();
				Destroy(this.gameObject);
			}
		}
	}

	public void ResetTray() {
		for (int i = 0; i < SideOrder.Length; i++) {
			SideOrder[i].Object.SetActive(false);
		}
		for (int i = 0; i < DrinkOrder.Length; i++) {
			DrinkOrder[i].Object.SetActive(false);
		}
		for (int i = 0; i < Burger.Length; i++) {
			Burger[i].Object.SetActive(false);
		}
	}

	public void TrayFailed() {
		TrayIsFailed = true;
		GM.LastMenuFailed = true;
		this.enabled = true;
	}

	public bool CheckSideOrders() {
		bool TrayFinished = true;

		for (int i = 0; i < SideOrders.Length; i++) {
			if (SideOrders[i].Added == false) {
				TrayFinished = false;
				GM.GAM.ShowNeededArrow(SideOrders[i].Type, SideOrders[i].SecondaryType);
				break;
			}
		}

		if (TrayFinished) {
			this.enabled = true;
			GM.GAM.HideAllArrows();
		}

		return TrayFinished;
	}

	public bool CheckMainCourse() {
		bool TrayFinished = true;
		for (int i = 0; i < Burger.Length; i++) {
			if (Burger[i].Added == false) {
				if (GM != null) {
					TrayFinished = false;
					GM.GAM.ShowNeededArrow(Burger[i].Type, Burger[i].SecondaryType);
					break;
				}
			}
		}

		return TrayFinished;
	}
}
