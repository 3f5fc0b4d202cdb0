// The two scenes, built in code since engine scenes are not written: the objects that the Unity editor
// would hold, each field set as the Inspector would. The camera looks along +z; no two colliders overlap
// on the screen but the grill spots' items, which stand in front of the grill.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Kind = GrillManager.AllTypes;
using Meat = GrillManager.SecondaryType;

/// <summary>
/// Each builder runs inside Player.Load while the scene is marked as building, so objects get all
/// their components and fields first, and no Awake or OnEnable fires until the whole scene stands.
/// </summary>
public static class Scenes
{
	/// <summary>What each UI button calls, by the button's name.</summary>
	public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

	/// <summary>
	/// This order sets the order of each spot's ItemsInSpot, the raw bowls' x of 1, 3, 5 and 7, and
	/// the order of the per-meat drag templates.
	/// </summary>
	static readonly Meat[] Meats = { Meat.Burger, Meat.HotDog, Meat.FishBurger, Meat.Pancake };

	/// <summary>
	/// Player.Reset clears Player.Scenes, so this must run after it and before Player.Load(0).
	/// </summary>
	public static void Register()
	{
		Player.Scenes[0] = Splash;
		Player.Scenes[1] = Grill;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to it: GrillSpot1 at
	/// (-2.5, 1, -0.8) under the grill at z 5 lands at world (-2.5, 1, 4.2). SetActive during a
	/// build only sets the flag; waking comes after the build.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
	{
		GameObject made = new GameObject(name) { tag = tag };
		if (parent != null) made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Rays run along +z, so only width and height matter; the box is centred on the object, so a
	/// width of 8 at x 0 covers x -4 to 4.
	/// </summary>
	static void Box(GameObject owner, float width, float height)
	{
		owner.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
	}

	/// <summary>
	/// Camera.main picks by the MainCamera tag, and z -10 puts the camera in front of every
	/// collider built here.
	/// </summary>
	static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0, -10, tag: "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
	}

	static void Fader(bool fadeOutAtStart)
	{
		GameObject faderObject = Make("ScreenFader");
		Image image = faderObject.AddComponent<Image>();
		image.color = new Color(0, 0, 0, 1);
		ScreenFader fader = faderObject.AddComponent<ScreenFader>();
		fader.Fader = image;
		fader.StartWithFadeOut = fadeOutAtStart;
	}

	/// <summary>
	/// The button object gets no collider; the host presses it by name through Buttons and checks
	/// only that it is active in the hierarchy.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Action onClick)
	{
		Buttons[name] = onClick;
		return Make(name, parent.transform);
	}

	/// <summary>
	/// The popup starts inactive, so its buttons, being its children, count as not shown until the
	/// popup is activated.
	/// </summary>
	static GameObject Popup(string name, params (string button, Action onClick)[] buttons)
	{
		GameObject popup = Make(name, active: false);
		foreach ((string button, Action onClick) in buttons) Button(button, popup, onClick);
		return popup;
	}

	static void Splash()
	{
		MainCamera();
		Make("Splash").AddComponent<Game_Splash>();
		Fader(false);
	}

	static void Grill()
	{
		// Only this scene fills Buttons, and it clears it first, so after a reload every action
		// points at the new scene's managers rather than the destroyed ones.
		Buttons.Clear();
		Transform grillView = Make("CameraPosition_Grill", null, 0, 0, -10).transform;
		Transform sideView = Make("CameraPosition_SideOrders", null, 20, 0, -10).transform;
		GameObject camera = MainCamera();

		GameObject managers = Make("GrillManager");
		GrillManager gm = managers.AddComponent<GrillManager>();
		GrillCameraManager gcm = managers.AddComponent<GrillCameraManager>();
		GrillArrowManager gam = managers.AddComponent<GrillArrowManager>();
		GrillAudioManager am = managers.AddComponent<GrillAudioManager>();
		am.AS_Music = managers.AddComponent<AudioSource>();
		am.AS_Sounds = managers.AddComponent<AudioSource>();
		// Each public AudioClip field gets a clip named after the field, so a sound prints as that
		// field's name.
		foreach (FieldInfo clip in typeof(GrillAudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(am, new AudioClip { name = clip.Name });
		gcm.MainCamera = camera.transform;
		gcm.CameraPosition_Grill = grillView;
		gcm.CameraPosition_SideOrders = sideView;
		gm.Levels = new[] { new Level { Dishes = new[] { 1, 2 } }, new Level { Dishes = new[] { 3, 4 } }, new Level { Dishes = new[] { 5, 6, 7 } } };

		GameObject grill = Make("Grill", null, 0, 0, 5, tag: "Grill");
		Box(grill, 8, 4);
		Material raw = new Material { name = "Raw" }, baked = new Material { name = "Baked" };
		gm.GrillSpots = new GrillSpot[4];
		for (int s = 0; s < 4; s++)
		{
			// The spots form a 2 by 2 grid: s 0 at (-2.5, 1), s 1 at (2.5, 1), s 2 at (-2.5, -1),
			// s 3 at (2.5, -1), each 0.8 in front of the grill.
			GameObject spotObject = Make("GrillSpot" + (s + 1), grill.transform, s % 2 == 0 ? -2.5f : 2.5f, s < 2 ? 1 : -1, -0.8f);
			GrillSpot spot = gm.GrillSpots[s] = spotObject.AddComponent<GrillSpot>();
			spot.ItemsInSpot = Meats.Select(meat =>
			{
				// One inactive item per meat. Its box starts 13.7 along the camera's ray, the
				// grill's 14.5, so a raycast over a shown item hits the item, not the grill.
				GameObject item = Make("Grilled_" + meat, spotObject.transform, active: false, tag: "BakedProduct");
				Box(item, 1.5f, 1.5f);
				item.AddComponent<MeshRenderer>();
				ItemInfo info = item.AddComponent<ItemInfo>();
				info.Type = meat;
				info.Mats = new[] { raw, baked };
				return info;
			}).ToArray();
			spot.GrillSpotArrow = Make("GrillSpotArrow", spotObject.transform, 0, 1, active: false);
			spot.GrillSpotTimer = Make("GrillSpotTimer", spotObject.transform, 1, 1, active: false);
			spot.GrillSpotTimer.AddComponent<Rotator>().RotateZ = true;
			spot.PS = Make("Smoke", spotObject.transform, active: false).AddComponent<ParticleSystem>();
		}

		// Being inactive, this root keeps every template and tray under it asleep and out of the
		// active searches. Each of those is itself active, so a copy made by Instantiate, which
		// has no parent, comes out active and wakes.
		Transform prefabs = Make("Prefabs", active: false).transform;
		List<DragItem> dragItems = new List<DragItem>();
		void Template(Kind type, Meat meat, int view)
		{
			DragItem item = Make("Drag_" + type + (meat == Meat.None ? "" : "_" + meat), prefabs).AddComponent<DragItem>();
			item.Type = type;
			item.SecondaryType = meat;
			item.DragableInCameraPosition = view;
			dragItems.Add(item);
		}
		// A bowl that takes its meat from the tray gets one template per meat, any other bowl one
		// template; raw bowls are named Bowl_Raw_<meat>, the rest Bowl_<type>.
		void Bowl(Kind type, Meat meat, float x, float y, int view, bool meatFromTray)
		{
			GameObject bowlObject = Make("Bowl_" + (type == Kind.Raw_Product ? "Raw_" + meat : type.ToString()), null, x, y, 5, tag: "ProductBowl");
			Box(bowlObject, 1.5f, 1.5f);
			ProductBowl bowl = bowlObject.AddComponent<ProductBowl>();
			bowl.Type = type;
			bowl.SecondaryType = meat;
			bowl.UseSecondaryTypeFromTray = meatFromTray;
			bowl.Arrow = Make("Arrow", bowlObject.transform, 0, 1.2f);
			bowl.Arrow.AddComponent<LookAtCamera>().LOOK = camera.transform;
			foreach (Meat given in meatFromTray ? Meats : new[] { meat }) Template(type, given, view);
		}
		Kind[] toppings = { Kind.Buns, Kind.Bun_Top, Kind.Cheese, Kind.Tomato, Kind.Lettuce, Kind.Onion, Kind.Bacon, Kind.Banana,
			Kind.Sirup, Kind.Strawberry, Kind.Chocolate, Kind.Sugar };
		// Toppings i 0 to 7 sit at y -4 from x -7 to 7; i 8 to 11 at y -6 from x -7 to -1. Only
		// Buns and Bun_Top (i < 2) take their meat from the tray.
		for (int i = 0; i < toppings.Length; i++) Bowl(toppings[i], Meat.None, -7 + 2 * (i % 8), i < 8 ? -4 : -6, 1, i < 2);
		for (int i = 0; i < Meats.Length; i++) Bowl(Kind.Raw_Product, Meats[i], 1 + 2 * i, -6, 1, false);
		Kind[] drinks = { Kind.Soda, Kind.Slush, Kind.Milk, Kind.Coffee };
		// Drinks sit at x 17 to 23, around the side-order camera at x 20, and are draggable in
		// view 2; every other template is view 1.
		for (int i = 0; i < drinks.Length; i++) Bowl(drinks[i], Meat.None, 17 + 2 * i, -4, 2, false);
		foreach (Meat meat in Meats) Template(Kind.Baked_Product, meat, 1);
		// Thirty templates in all: 8 for Buns and Bun_Top, 10 for the other toppings, 4 raw, 4
		// drinks and 4 baked.
		gm.DragableItems = dragItems.ToArray();

		// The dishes of "Grill_Tray_1" to "Grill_Tray_7": the burger in building order ("?": not needed), then the drinks.
		(Meat meat, string burger, string drinks)[] dishes = {
			(Meat.Burger, "Buns Baked_Product Cheese Bun_Top", "Soda Slush"),
			(Meat.Burger, "Buns Baked_Product Tomato Lettuce? Bun_Top", "Milk Coffee"),
			(Meat.HotDog, "Buns Baked_Product Onion", "Soda Milk"),
			(Meat.FishBurger, "Buns Baked_Product Lettuce Bun_Top", "Slush Coffee"),
			(Meat.Pancake, "Baked_Product Banana Sirup", "Milk Coffee"),
			(Meat.Burger, "Buns Baked_Product Bacon Cheese Bun_Top", "Soda Coffee"),
			(Meat.Pancake, "Baked_Product Strawberry Chocolate Sugar", "Slush Milk"),
		};
		for (int d = 0; d < dishes.Length; d++)
		{
			// Prefabs sits at the origin, so each tray's world position equals its local one. Each
			// tray is stored as the asset Grill_Tray_<d+1> for Resources.Load.
			GameObject trayObject = Make("Tray", prefabs, 5.925f, 1.044f, 6.3f, tag: "Tray");
			Box(trayObject, 3, 2);
			Tray tray = trayObject.AddComponent<Tray>();
			// Word i becomes an inactive child 0.3 times i up the tray. Each word, with a trailing
			// ? cut off, must be an AllTypes name; the ? sets IsNeeded false. Only buns, top bun
			// and baked product carry the dish's meat. Dish 2's Lettuce? is i 3: y 0.9, not
			// needed.
			OrderItemInfo[] Order(string items, Meat meat) => items.Split(' ').Select((item, i) =>
			{
				Kind type = Enum.Parse<Kind>(item.TrimEnd('?'));
				return new OrderItemInfo {
					Object = Make(type.ToString(), trayObject.transform, 0, 0.3f * i, -0.6f, false),
					Type = type,
					SecondaryType = type == Kind.Buns || type == Kind.Bun_Top || type == Kind.Baked_Product ? meat : Meat.None,
					IsNeeded = !item.EndsWith("?"),
				};
			}).ToArray();
			tray.Burger = Order(dishes[d].burger, dishes[d].meat);
			tray.DrinkOrder = Order(dishes[d].drinks, Meat.None);
			tray.SideOrder = new OrderItemInfo[0];
			Player.Assets["Grill_Tray_" + (d + 1)] = trayObject;
		}

		GameObject start = Make("POP_Start");
		Button("Button_FreePlay", start, () => gm.HidePOP_Start(false)).AddComponent<PE_UIShaker>();
		Button("Button_Levels", start, () => gm.HidePOP_Start(true));
		GameObject hand = Make("Hand", start.transform);
		hand.transform.localEulerAngles = new Vector3(0, 0, 90);
		hand.AddComponent<UIRotation>();
		GameObject glow = Make("Glow", start.transform);
		glow.AddComponent<Image>().color = new Color(1, 1, 1, 0);
		glow.AddComponent<UiFader>();
		gm.POP_Start = start;

		gm.LevelSelection = Make("LevelSelection", active: false);
		for (int i = 1; i <= 3; i++)
		{
			GameObject level = Make("Level" + i, gm.LevelSelection.transform);
			Buttons[level.name] = level.AddComponent<Game_LevelButton>().LevelButtonPressed;
			Make("LevelLock", level.transform);
		}
		gm.POP_Finish = Popup("POP_Finish", ("Button_Continue", gm.HidePOP_Finish), ("Button_Rate", gm.RateGame));
		gm.POP_Finish_2 = Popup("POP_Finish_2", ("Button_Continue2", gm.HidePOP_Finish_2));
		gm.POP_Finish_LevelMode = Popup("POP_Finish_LevelMode", ("Button_NextLevel", gm.NextLevel), ("Button_LevelSelection", gm.ShowLevelSelection));
		gm.POP_MoreGames = Popup("POP_MoreGames", ("Button_MoreGames", gm.ShowMoregames), ("Button_Quit", gm.ShowPOP_Quit));
		gm.POP_Quit = Popup("POP_Quit", ("Button_QuitYes", gm.QuitGame), ("Button_QuitNo", gm.HidePOP_Quit));

		GameObject hud = Make("HUD");
		Button("Button_Close", hud, gm.CloseButton);
		// The views are numbered as the templates' DragableInCameraPosition: 1 is the grill, 2 the
		// side orders.
		gcm.Button_GoToSideOrders = Button("Button_GoToSideOrders", hud, () => gcm.SwitchCameraPosition(2));
		gcm.Button_GoToGrill = Button("Button_GoToGrill", hud, () => gcm.SwitchCameraPosition(1));
		gm.TrayTimerGO = Make("TrayTimer", hud.transform);
		Make("FillCircle", gm.TrayTimerGO.transform).AddComponent<Image>();
		GameObject Arrow(string name) { GameObject arrow = Make(name, hud.transform); arrow.AddComponent<UIAnim>(); return arrow; }
		gam.Arrow_Tray = Arrow("Arrow_Tray");
		gam.Arrow_Tray2 = Arrow("Arrow_Tray2");
		gam.Arrow_Grill = Arrow("Arrow_Grill");

		Fader(true);
		Make("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
		GameObject customer = Make("Customer", null, 10, 0, -1, false);
		customer.AddComponent<DriveTroughCustomers>().StopAtZ = 3;
		gm.Customers = new[] { customer };
	}
}
