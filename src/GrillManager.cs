/*
 * Runs the grill cooking loop: while not paused, a mouse press on an ingredient bowl or a cooked
 * grill item spawns a drag object, and the release checks where it landed. A drop on the tray
 * fills the next matching order slot, and a drop on the grill starts a raw item baking on the
 * first free GrillSpot. Trays come from SpawnCustomer and SpawnTray, either from the current
 * level's dish list or at random, and a leaving Tray calls SpawnCustomer again. Paused gates all
 * input and the customer timer, and each Hide pop-up method clears it, so callers that must stay
 * paused set it again afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using WelbeVel.Common;
using WelbeVel.Rateme;

public class GrillManager : MonoBehaviour {
	/// <summary>
	/// Levels is indexed by CurrentLevel, and each level's Dishes value names the tray prefab
	/// loaded for that dish.
	/// </summary>
	public Level[] Levels;
	[HideInInspector]
	public GrillCameraManager GCM;
	[HideInInspector]
	public GrillArrowManager GAM;
	[HideInInspector]
	public GrillAudioManager AM;
	public GameObject LevelSelection;
	/// <summary>
	/// Templates for the drag object; SpawnDragObject copies the first whose Type, SecondaryType
	/// and camera position all match.
	/// </summary>
	public DragItem[] DragableItems;
	public enum AllTypes {
		None = 0,
		Buns = 1,
		Bun_Top = 2,
		Cheese = 3,
		Bacon = 4,
		Tomato = 5,
		Raw_Product = 6,
		Baked_Product = 7,
		Lettuce = 8,
		Slush = 9,
		Soda = 10,
		Milk = 11,
		Coffee = 12,
		Fries = 13,
		Rings = 14,
		Nuggets = 15,
		Banana = 16,
		Onion = 17,
		Strawberry = 18,
		Sugar = 19,
		Chocolate = 20,
		Sirup = 21,
		PancakeMix = 22,
	}
	/// <summary>
	/// Meat kinds for grill items and baked products; None in a GrillSpot marks that spot free.
	/// </summary>
	public enum SecondaryType {
		None = 0,
		Burger = 1,
		HotDog = 2,
		FishBurger = 3,
		Pancake = 4,
	}
	public GrillSpot[] GrillSpots;
	/// <summary>
	/// Counts of each meat kind on the grill, raised in Grill_AddItem and lowered when a cooked
	/// item goes onto the tray.
	/// </summary>
	public int ItemsOnGrill_Burger = 0;
	public int ItemsOnGrill_HotDog = 0;
	public int ItemsOnGrill_FishBurger = 0;
	public int ItemsOnGrill_PanCake = 0;
	GameObject DragObject;
	public AllTypes DraggingObjectID; 
	public SecondaryType DraggingObjectSecondaryID; 
	/// <summary>
	/// Grill item hidden while its cooked copy is dragged; it is shown again on release unless it
	/// was put on the tray.
	/// </summary>
	ItemInfo OriginalGrilledObject;
	string CurrentDraggedItemType;
	public Tray CurrentTray;
	/// <summary>
	/// Index into the current level's Dishes; SpawnTray advances it and SpawnCustomer ends the
	/// level once it reaches the dish count.
	/// </summary>
	public int CurrentDish = 0;
	public GameObject POP_Finish;
	public GameObject POP_Finish_2;
	public GameObject POP_Finish_LevelMode;
	public GameObject POP_Start;
	public GameObject POP_Quit;
	public GameObject POP_MoreGames;
	public GameObject TrayTimerGO;
	public GameObject[] Customers;
	[HideInInspector]
	public DriveTroughCustomers CurrentCustomer;
	public bool Paused = true;
	/// <summary>
	/// Seconds the tray in place has waited in endless mode; passing 30 fails the tray.
	/// </summary>
	public float TrayTimer = 0;
	/// <summary>
	/// Set by Tray.TrayFailed, read once by the finish coroutine to pick the second finish pop-up,
	/// then cleared.
	/// </summary>
	[HideInInspector]
	public bool LastMenuFailed = false;

	public bool LevelMode = false;
	public int CurrentLevel = 1;

	/// <summary>
	/// The audio, camera and arrow managers are fetched from this same GameObject, so all three
	/// must sit on it.
	/// </summary>
	void Awake() {
		AM = this.GetComponent<GrillAudioManager>();
		GCM = this.GetComponent<GrillCameraManager>();
		GAM = this.GetComponent<GrillArrowManager>();
	}

	void Start() {
		DragObject = null;
		// HidePOP_Finish unpauses, so Paused is set back to true after it and play waits for the
		// start pop-up.
		HidePOP_Finish();
		TrayTimerGO.SetActive(false);
		Paused = true; 
	}

	/// <summary>
	/// Endless-mode tray count starting at -1, so the third SpawnCustomer call (-1, 0, 1, 2) shows
	/// the finish pop-up and resets it.
	/// </summary>
	int TraysFinished = -1;
	void Update() {
		if (Paused) {
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit,100)) {
				if (hit.transform.CompareTag("ProductBowl")) {
					ProductBowl PB = hit.transform.GetComponent<ProductBowl>();

					// Bowls flagged UseSecondaryTypeFromTray hand out the meat kind the current
					// tray asks for instead of their own SecondaryType.
					if (!PB.UseSecondaryTypeFromTray) {
						SpawnDragObject(hit,PB.Type,PB.SecondaryType);
					}

					if (PB.UseSecondaryTypeFromTray) {
						SpawnDragObject(hit,PB.Type,CurrentTray.MeatType);
					}
				}

				// Only finished items can be picked up; the grill item is hidden and a
				// Baked_Product copy carrying its meat kind is dragged instead.
				if (hit.transform.CompareTag("BakedProduct")) {
					if (hit.transform.GetComponent<ItemInfo>().Baked == true) {
						OriginalGrilledObject = hit.transform.GetComponent<ItemInfo>();
						OriginalGrilledObject.HideItem();
						SpawnDragObject(hit,AllTypes.Baked_Product,hit.transform.GetComponent<ItemInfo>().Type);
					}
				}
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit,100)) {
				// Camera position 1 shows the main meal and 2 the side orders; a drop is matched
				// only against the slots of the current view.
				if (hit.transform.CompareTag("Tray")) {
					// Main Meal
					if (GCM.CameraPosition == 1) {
						// Slots fill in array order: a drop takes the first unadded slot of the
						// same type and meat kind, but the first unadded needed slot that does not
						// match stops the search. With [Buns, patty, Cheese, Bun_Top], a cheese
						// dropped after the buns meets the unadded patty at index 1 and is
						// rejected; slots with IsNeeded false can be passed over.
						for (int i = 0; i < CurrentTray.Burger.Length; i++) {
							Debug.Log("CurrentTray.Burger[i].Type: " + CurrentTray.Burger[i].Type + 
								" | CurrentTray.Burger[i].SecondaryType: " + CurrentTray.Burger[i].SecondaryType);
							// Main Items	
							if (DraggingObjectID == CurrentTray.Burger[i].Type
							    && DraggingObjectSecondaryID == CurrentTray.Burger[i].SecondaryType
							    && CurrentTray.Burger[i].Added == false) {
								// this Needed Item has been added to the Tray
								CurrentTray.Burger[i].Added = true;
								// Drag Object may have come from the Grill
								// so needs to be deleted
								if (OriginalGrilledObject != null) {
									// A cooked item from the grill frees its spot, returns to the
									// raw state and leaves the grill count; clearing
									// OriginalGrilledObject keeps it hidden on release.
									if (DraggingObjectID == AllTypes.Baked_Product) {
										if (DraggingObjectSecondaryID == SecondaryType.Burger ||
										    DraggingObjectSecondaryID == SecondaryType.HotDog ||
										    DraggingObjectSecondaryID == SecondaryType.FishBurger ||
										    DraggingObjectSecondaryID == SecondaryType.Pancake) {
											Debug.Log(DraggingObjectSecondaryID);
											// Meat Object
											GrillSpots[OriginalGrilledObject.GrillSpotIndex].ResetGrillSpot();
											// Reset Item
											OriginalGrilledObject.ResetItem();
											OriginalGrilledObject = null;

											if (DraggingObjectSecondaryID == SecondaryType.Burger) {
												ItemsOnGrill_Burger--;
											}
											if (DraggingObjectSecondaryID == SecondaryType.HotDog) {
												ItemsOnGrill_HotDog--;
											}
											if (DraggingObjectSecondaryID == SecondaryType.FishBurger) {
												ItemsOnGrill_FishBurger--;
											}
											if (DraggingObjectSecondaryID == SecondaryType.Pancake) {
												ItemsOnGrill_PanCake--;
											}
										}
									}
								}

								// Set that Needed Item Active
								CurrentTray.Burger[i].Object.SetActive(true);
								// Check if Main Meal is completed
								if (CurrentTray.CheckMainCourse()) {
									// Once every main-meal slot is filled the view turns to the
									// side orders.
									GCM.SwitchCameraPosition(2);
									Debug.Log("Tray Main Course Finished!");
								}

								break; 
							}
							else {
								if (CurrentTray.Burger[i].Added == false && CurrentTray.Burger[i].IsNeeded == true) {
									break;
								}
							} 
						}
					}

					// Side Orders
					if (GCM.CameraPosition == 2) {
						for (int i = 0; i < CurrentTray.SideOrders.Length; i++) {
							// Side orders match on Type alone and in any order.
							if (DraggingObjectID == CurrentTray.SideOrders[i].Type
							    && CurrentTray.SideOrders[i].Added == false) {
								// this Needed Item has been added to the Tray
								CurrentTray.SideOrders[i].Added = true;
								   
								// Set that Needed Item Active
								CurrentTray.SideOrders[i].Object.SetActive(true);
								// Check if Side Orders are completed
								if (CurrentTray.CheckSideOrders()) {
									// Completing the side orders also sets the tray moving off,
									// since CheckSideOrders enables it, and the view returns to
									// the main meal.
									GCM.SwitchCameraPosition(1);
									Debug.Log("Tray Side Orders Finished!");
								}

								break; 
							}
						}
					}
				}

				// Drop on Grill
				if (hit.transform.CompareTag("Grill") && GCM.CameraPosition == 1 && DraggingObjectID == AllTypes.Raw_Product) {
					// Only raw items dropped in the main-meal view go on the grill.
					Grill_AddItem(DraggingObjectSecondaryID);
				}
			}

			// if Holding Back in the Original Position,
			// show that Original Object again
			if (OriginalGrilledObject != null) {
				OriginalGrilledObject.ShowItem();
			}

			// Runs after the drop checks because they read DraggingObjectID and
			// DraggingObjectSecondaryID, which this clears.
			DestroyDragObject();

			// Rechecking after each release refreshes the arrow pointing at the next needed item.
			if (GCM.CameraPosition == 1 && CurrentTray != null) {
				CurrentTray.CheckMainCourse();
			}
			if (GCM.CameraPosition == 2 && CurrentTray != null) {
				CurrentTray.CheckSideOrders();
			}
		}

		// Customer Timer
		if (CurrentTray != null && 
			LevelMode == false 
			&& 
			CurrentTray.TrayInPlace == true &&
			POP_Finish_LevelMode.activeSelf == false &&
			POP_Finish.activeSelf == false &&
			POP_Start.activeSelf == false &&
			POP_Quit.activeSelf == false) {
			// The timer runs only in endless mode, once the tray has stopped in place and while
			// none of the listed pop-ups is open.
			TrayTimer += Time.deltaTime;
			if (TrayTimerGO.activeSelf == false) {
				TrayTimerGO.SetActive(true);
			}
			// FillCircle fills over 30 seconds, for example half full after 15.
			TrayTimerGO.transform.Find("FillCircle").GetComponent<Image>().fillAmount = TrayTimer / 30;
			if (TrayTimer > 30) {
				TrayTimer = 0;
				TrayTimerGO.SetActive(false);
				// A failed tray starts moving away again, which brings the next customer, and the
				// round is marked failed for the finish pop-up.
				CurrentTray.TrayFailed();
				Debug.Log("Tray Failed!");
			}
		}
	}

	/// <summary>
	/// Any previous drag object is removed first; if no template matches, nothing spawns and
	/// DraggingObjectID stays None, so the release does nothing.
	/// </summary>
	void SpawnDragObject(RaycastHit hit, AllTypes Type, SecondaryType Secondary = SecondaryType.None) {
		DestroyDragObject();

		Debug.Log("Type: " + Type + " | Secondary: " + Secondary);

		for (int i = 0; i < DragableItems.Length; i++) {
			if (DragableItems[i].Type == Type 
                && DragableItems[i].SecondaryType == Secondary 
                && DragableItems[i].DragableInCameraPosition == GCM.CameraPosition) {
				DragObject = Instantiate(DragableItems[i].gameObject);
				DragObject.transform.position = hit.point;

				DraggingObjectID = Type;
				DraggingObjectSecondaryID = Secondary;

				GAM.HideAllArrows();
				GAM.ShowDragArrows();
				AM.Play_Click();
				break;
			}
		}
	}

	void DestroyDragObject() {
		// DragObject is only set together with an ID, so the ID serves as the flag for destroying
		// it.
		if (DraggingObjectID != AllTypes.None) {
			Destroy(DragObject.gameObject);
		}

		DraggingObjectID = AllTypes.None;
		DraggingObjectSecondaryID = SecondaryType.None;
	}

	public void Grill_AddItem(SecondaryType Type) {
		bool GrillIsAvailable = false;
		// Takes the first spot whose CurrentItemType is None; when every spot is taken only a log
		// line follows, and the baking sound plays either way.
		for (int i = 0; i < GrillSpots.Length; i++) {
			if (GrillSpots[i].CurrentItemType == SecondaryType.None) {
				GrillSpots[i].ActivateItem(i,Type);

				if (DraggingObjectSecondaryID == SecondaryType.Burger) {
					ItemsOnGrill_Burger++;
				}
				if (DraggingObjectSecondaryID == SecondaryType.HotDog) {
					ItemsOnGrill_HotDog++;
				}
				if (DraggingObjectSecondaryID == SecondaryType.FishBurger) {
					ItemsOnGrill_FishBurger++;
				}
				if (DraggingObjectSecondaryID == SecondaryType.Pancake) {
					ItemsOnGrill_PanCake++;
				}

				GrillIsAvailable = true;

				break;
			}
		}

		if (GrillIsAvailable == false) {
			Debug.Log("Grill is full!");
		}
	
		AM.Play_Baking();
	}

	public void SpawnCustomer() {
		// In level mode the level ends once CurrentDish has passed the last dish; endless mode
		// keeps spawning trays.
		if (LevelMode) {
			if (CurrentDish >= Levels[CurrentLevel].Dishes.Length) {
				Debug.Log("level Finsihed!: " + CurrentLevel);

				Debug.Log("level Finsihed!PlayerPrefs.GetInt(Game_LevelsUnlocked) : " + PlayerPrefs.GetInt("Game_LevelsUnlocked"));


				// Unlocks a level only when finishing the highest unlocked one: with
				// Game_LevelsUnlocked 3, finishing level 2 (2 >= 3-1) stores 4, while finishing
				// level 1 changes nothing.
				if (CurrentLevel >= 
					PlayerPrefs.GetInt("Game_LevelsUnlocked")-1 
				   ) {
						PlayerPrefs.SetInt("Game_LevelsUnlocked",CurrentLevel+2);
					Debug.Log("level Unlocked!: " + CurrentLevel+2);
				}


				ShowPOP_Finish();
			}
			else {
				SpawnTray();
			}
		}
		else {
			SpawnTray();
			// The tray is spawned before the count check, so the finish pop-up opens over the
			// third tray.
			TraysFinished++;
			if (TraysFinished >= 2) {
				TraysFinished = -1;
				ShowPOP_Finish();
			}
		}
	}

	public void SpawnTray() {
		if (LevelMode) {
			// Spawn Specified Tray
			GameObject Tray = Instantiate(Resources.Load("Grill_Tray_" + Levels[CurrentLevel].Dishes[CurrentDish].ToString()) as GameObject);
			Tray.transform.position = new Vector3 (5.925f, 1.044f, 6.3f);
			// Safe Tray in Game Manager to Check later on
			CurrentTray = Tray.GetComponent<Tray>();

			TrayTimerGO.SetActive(false);
			CurrentDish++;

			AM.Play_NewTray();
		}
		else {
			// Spawn Random Tray
			GameObject Tray = Instantiate(Resources.Load("Grill_Tray_" + Random.Range(1,8).ToString()) as GameObject);
			Tray.transform.position = new Vector3 (5.925f, 1.044f, 6.3f);
			// Safe Tray in Game Manager to Check later on
			CurrentTray = Tray.GetComponent<Tray>();

			TrayTimer = 0;
			TrayTimerGO.SetActive(true);

			AM.Play_NewTray();
		}

		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.LogEvent ("gameplay", "Trays", "Spawn", 1);
		}
	}

	public void NextLevel() {
		HidePOP_Finish_LevelMode();
		CurrentDish = 0;
		CurrentLevel++;
		// Past the last level the final one is replayed.
		if (CurrentLevel >= Levels.Length) {
			CurrentLevel = Levels.Length-1;
		}
		SpawnTray();
	}

	public void HidePOP_Start(bool IsLevelMode) {
		POP_Start.SetActive(false);
		LevelMode = IsLevelMode;
		AM.Play_Click();
		// Level mode waits on the level selection while paused; endless mode starts at once.
		if (IsLevelMode) {
			 ShowLevelSelection();
		}
		else {
			Paused = false;
	        SpawnCustomer();
		}
	}

	public void RateGame(){
		Singleton<RatemeHandler>.Instance.ShowNow();
		AM.Play_Click();
	}

	public void ShowPOP_Finish() {
		// The pop-up itself appears only after the coroutine's fade-in, and Paused blocks input
		// until then.
		Paused = true;
		StartCoroutine(ShowPOP_Finish_IE());
		AM.Play_Finish();
		GCM.SwitchCameraPosition(1);
	}

	public void HidePOP_Finish() {
		Paused = false;
		POP_Finish.SetActive(false);
		AM.Play_Click();
	}

	public void HidePOP_Finish_2() {
		Paused = false;
		POP_Finish_2.SetActive(false);
		AM.Play_Click();
	}

	public void HidePOP_Finish_LevelMode() {
		Paused = false;
		POP_Finish_LevelMode.SetActive(false);
		AM.Play_Click();
	}
	
	/// <summary>
	/// Polls the ScreenFader each frame until its fade-in completes, then shows the interstitial
	/// and the matching pop-up and fades back out.
	/// </summary>
	IEnumerator ShowPOP_Finish_IE() {
		ScreenFader Sf = FindObjectOfType<ScreenFader>();
		Sf.StartFadeIn();
		while (Sf.FadingInDone == false) {
			yield return null;
		}
		Sf.ShowAdvertisement();
		if (LevelMode) {
			POP_Finish_LevelMode.SetActive(true);
		}
		else {
			// Endless mode shows POP_Finish_2 after a round with a failed tray, otherwise
			// POP_Finish.
			if (LastMenuFailed) {
				POP_Finish_2.SetActive(true);
			}
			else {
				POP_Finish.SetActive(true);
			}
		}

		LastMenuFailed = false;

		Sf.StartFadeOut();
	}

	public void ShowPOP_Quit() {
		Paused = true;
		POP_MoreGames.SetActive(false);
		POP_Quit.SetActive(true);
		AM.Play_Click();
	}

	public void ShowPOP_MoreGames() {
		Paused = true;
		POP_MoreGames.SetActive(true);
	}

	public void CloseButton() {
		// From the start pop-up this opens the more-games pop-up; elsewhere it closes every pop-up
		// and returns to the start screen.
		Paused = true;
		if (POP_Start.activeSelf) {
			ShowPOP_MoreGames();
		}
		else {
			HidePOP_Finish();
			HidePOP_Finish_2();
			HidePOP_Finish_LevelMode();
			HidePOP_Quit();

			POP_Start.SetActive(true);
			LevelSelection.SetActive(false);
			
			// Each Hide call above unpauses, and HidePOP_Quit ran before POP_Start was shown, so
			// the pause is set again here.
			Paused = true;
			CurrentDish = 0;
			TraysFinished = -1;
			// Removing the tray ends the round without passing through SpawnCustomer.
			if (CurrentTray != null)
				Destroy(CurrentTray.gameObject);
		}
	}

	public void HidePOP_Quit() {
		// The quit pop-up opens over the start pop-up, which keeps the scene paused.
		Paused = POP_Start.activeSelf;
		POP_Quit.SetActive(false);
		AM.Play_Click();
	}

	public void ShowLevelSelection() {
		HidePOP_Finish_LevelMode();
		// HidePOP_Finish_LevelMode unpauses, so the pause is set after it.
		Paused = true;
		LevelSelection.SetActive(true);
	}

	public void QuitGame() {
		Application.Quit();
	}

	public void ShowMoregames(){
		POP_MoreGames.SetActive(false);
		Singleton<MoreGamesManager>.Instance.Show();
	}
}

/// <summary>
/// One order slot on a tray: Object is shown once Added is true, and IsNeeded decides whether an
/// unfilled slot blocks later main-meal slots.
/// </summary>
[System.Serializable]
public class OrderItemInfo {
	public GameObject Object;
	public GrillManager.AllTypes Type;
	public GrillManager.SecondaryType SecondaryType;
	public bool IsNeeded;
	public bool Added;
}
