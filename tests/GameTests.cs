/*
 * xUnit tests that drive the grill game through a Host by text commands ("wait", "press", "drag",
 * "click", "activate") and then check scene objects, GrillManager state, PlayerPrefs and console
 * text. Grill builds a host, waits past the splash and replays commands. Serve reads the current
 * tray's order and issues the drags that complete it in order. Tests run one after another because
 * of the assembly attribute below.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = GrillManager.AllTypes;

// The stand-in's player is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Receives all Console output. xUnit builds a new GameTests for each test, so text asserts see
	/// only what that test's run printed.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() { Console.SetOut(output); }

	// A new player with the grill scene loaded, then the commands.
	static Host Grill(params string[] commands)
	{
		Host host = new Host(1);
		// The splash test below finds the grill scene loaded by 3.6 s, so 4 s gets past the splash
		// and its fade.
		host.Execute("wait 4");
		Run(host, commands);
		return host;
	}

	static void Run(Host host, params string[] commands)
	{
		foreach (string command in commands) host.Execute(command);
	}

	/// <summary>
	/// Looked up on every use rather than cached, so it follows whichever scene is loaded.
	/// </summary>
	static GrillManager GM { get { return UnityEngine.Object.FindObjectOfType<GrillManager>(); } }
	static bool Shown(string name) { return Host.Find(name) != null; }
	/// <summary>
	/// Reads the child's own activeSelf flag. If the owner or the child is missing, this throws
	/// instead of returning false.
	/// </summary>
	static bool Lit(string owner, string arrow) { return Host.Find(owner).transform.Find(arrow).gameObject.activeSelf; }

	// Builds the current tray's burger in order from the bowls and the grill, then adds its drink.
	static void Serve(Host host)
	{
		// Tray is read once, so every drag targets the order of the tray that was current on
		// entry.
		Tray tray = GM.CurrentTray;
		// Parts go on in array order, because the cheese test shows that an out-of-order drop is
		// ignored.
		foreach (OrderItemInfo item in tray.Burger)
			if (item.Type == Kind.Baked_Product)
				Run(host, "drag Bowl_Raw_" + item.SecondaryType + " Grill", "wait 5.1", "drag Grilled_" + item.SecondaryType + " Tray");
			else
				host.Execute("drag Bowl_" + item.Type + " Tray");
		// Only the first side order is served. The 3 s wait lets the finished tray leave and the
		// next one arrive.
		Run(host, "drag Bowl_" + tray.SideOrders[0].Type + " Tray", "wait 3");
	}

	[Fact]
	public void IsSameOrSubclassOfChecksTheComponentsType()
	{
		Camera camera = new GameObject("camera").AddComponent<Camera>();
		Assert.True(camera.IsSameOrSubclassOf<Camera>());
		Assert.True(camera.IsSameOrSubclassOf<Behaviour>());
		Assert.False(camera.IsSameOrSubclassOf<Transform>());
		// A null component reports false rather than throwing.
		Assert.False(((Component)null).IsSameOrSubclassOf<Camera>());
	}

	[Fact]
	public void SplashLoadsTheGrillSceneAfterItsWaitAndFade()
	{
		Host host = new Host(1);
		host.Execute("wait 3.1");
		Assert.True(Shown("Splash"));
		// At 3.1 s the fader is partway through, so its alpha lies strictly between clear and
		// opaque.
		Assert.InRange(Host.Find("ScreenFader").GetComponent<Image>().color.a, 0.05f, 0.95f);
		host.Execute("wait 0.5");
		Assert.False(Shown("Splash"));
		Assert.True(Shown("GrillManager"));
	}

	[Fact]
	public void FreePlaySpawnsATrayThatStopsInPlaceAndRunsTheTimer()
	{
		Host host = Grill("press Button_FreePlay", "wait 2");
		Assert.True(GM.CurrentTray.TrayInPlace);
		// Two seconds after Free Play, the tray has stopped at z = 4.5, to one decimal place.
		Assert.Equal(4.5f, GM.CurrentTray.transform.position.z, 1);
		host.Execute("wait 14.8");
		Assert.InRange(Host.Find("FillCircle").GetComponent<Image>().fillAmount, 0.48f, 0.52f);
	}

	[Fact]
	public void TakingFromABowlSpawnsTheDragItemAndLightsTheDropArrow()
	{
		Host host = Grill("press Button_Levels", "press Level1", "wait 2");
		host.Grab(Host.Find("Bowl_Buns"));
		Assert.True(Shown("Drag_Buns_Burger"));
		// Buns go on the tray, so only the tray's drop arrow lights.
		Assert.True(Shown("Arrow_Tray"));
		Assert.False(Shown("Arrow_Grill"));
	}

	[Fact]
	public void RawMeatBakesInBakingTimeAndAFullGrillTakesNothing()
	{
		Host host = Grill("press Button_FreePlay", "wait 2", "drag Bowl_Raw_Burger Grill", "wait 4.8");
		ItemInfo burger = Host.Find("Grilled_Burger").GetComponent<ItemInfo>();
		Assert.False(burger.Baked);
		host.Execute("wait 0.2");
		Assert.True(burger.Baked);
		Assert.Equal("Baked", burger.GetComponent<MeshRenderer>().material.name);
		// A drop that hits nothing puts the grilled item back on its spot.
		host.Execute("drag Grilled_Burger CameraPosition_SideOrders");
		Assert.True(burger.gameObject.activeSelf);
		// The burger sent toward the side-orders view went back to its grill spot and still
		// counts. With hot dog, pancake and a second burger, four items fill the grill, so the
		// fish burger is refused: two burgers and no fish burger.
		Run(host, "drag Bowl_Raw_HotDog Grill", "drag Bowl_Raw_Pancake Grill", "drag Bowl_Raw_Burger Grill", "drag Bowl_Raw_FishBurger Grill");
		Assert.Contains("Grill is full!", output.ToString());
		Assert.Equal(0, GM.ItemsOnGrill_FishBurger);
		Assert.Equal(2, GM.ItemsOnGrill_Burger);
		// An item reset while still baking stops baking.
		ItemInfo hotDog = Host.Find("Grilled_HotDog").GetComponent<ItemInfo>();
		// The reset happens mid-bake, so 5.1 s later the hot dog must still be unbaked and nothing
		// may have thrown.
		hotDog.ResetItem();
		host.Execute("wait 5.1");
		Assert.False(hotDog.Baked);
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void ADishBuiltInOrderCompletesTheMainCourseAndSwitchesTheView()
	{
		Host host = Grill("press Button_Levels", "press Level1", "wait 2", "drag Bowl_Cheese Tray");
		OrderItemInfo[] burger = GM.CurrentTray.Burger;
		// Index 2 is the cheese slot. Cheese dropped before the buns and meat is ignored.
		Assert.False(burger[2].Added);
		Assert.False(Shown("Cheese"));
		Run(host, "drag Bowl_Buns Tray", "drag Bowl_Raw_Burger Grill", "wait 5.1", "drag Grilled_Burger Tray", "drag Bowl_Cheese Tray");
		// After cheese, the view is at position 1. Adding the top bun finishes the burger and
		// moves it to 2.
		Assert.Equal(1, GM.GCM.CameraPosition);
		host.Execute("drag Bowl_Bun_Top Tray");
		Assert.All(burger, item => Assert.True(item.Added));
		Assert.True(Shown("Bun_Top"));
		Assert.Equal(2, GM.GCM.CameraPosition);
		Assert.Equal(0, GM.ItemsOnGrill_Burger);
	}

	[Fact]
	public void TheDrinkCompletesTheTrayWhichLeavesAndBringsTheNext()
	{
		Host host = Grill("press Button_Levels", "press Level1", "wait 2");
		Tray first = GM.CurrentTray;
		Serve(host);
		// Unity's overloaded == makes a destroyed tray compare equal to null.
		Assert.True(first == null);
		// The second Level 1 tray has tomato where the first had cheese, which proves a new tray
		// arrived.
		Assert.Equal(Kind.Tomato, GM.CurrentTray.Burger[2].Type);
		Assert.Equal(1, GM.GCM.CameraPosition);
	}

	[Fact]
	public void TheNeededArrowPointsAtTheGrillSpotHoldingTheMeatElseAtTheRawBowl()
	{
		Host host = Grill("press Button_Levels", "press Level1", "wait 2");
		Assert.True(Lit("Bowl_Buns", "Arrow"));
		host.Execute("drag Bowl_Buns Tray");
		// The arrow moves along the order: buns first, then the raw meat bowl. Once meat is on the
		// grill, the arrow moves to the grill spot holding it.
		Assert.True(Lit("Bowl_Raw_Burger", "Arrow"));
		host.Execute("drag Bowl_Raw_Burger Grill");
		Assert.False(Lit("Bowl_Raw_Burger", "Arrow"));
		Assert.True(Lit("GrillSpot1", "GrillSpotArrow"));
	}

	[Fact]
	public void TheCameraEasesToTheChosenView()
	{
		Host host = Grill("press Button_GoToSideOrders", "wait 1");
		// One second in, the camera is partway to the side-orders view. After 7 s it has settled
		// near x = 20.
		Assert.InRange(Host.Find("Main Camera").transform.position.x, 11f, 14f);
		host.Execute("wait 6");
		Assert.InRange(Host.Find("Main Camera").transform.position.x, 19.9f, 20f);
		host.Execute("press Button_GoToGrill");
		Assert.Equal(1, GM.GCM.CameraPosition);
	}

	[Fact]
	public void ThirtySecondsWithoutServingFailsTheTrayAndTheNextFinishIsPopFinish2()
	{
		// The tray fails after 30 s without service. Around 67–69 s the failed-run finish pop-up
		// appears, an interstitial is requested and the flag is cleared.
		Host host = Grill("press Button_FreePlay", "wait 32");
		Assert.Contains("Tray Failed!", output.ToString());
		Assert.True(GM.LastMenuFailed);
		host.Execute("wait 35");
		Assert.False(Shown("POP_Finish_2"));
		host.Execute("wait 2");
		Assert.True(Shown("POP_Finish_2"));
		Assert.False(Shown("POP_Finish"));
		Assert.Contains("ad: an interstitial was asked for", output.ToString());
		Assert.False(GM.LastMenuFailed);
	}

	[Fact]
	public void LevelLocksFollowPlayerPrefsAndFinishingALevelUnlocksTheNext()
	{
		// The level selection keeps the scene paused: a bowl that reads the tray's meat takes nothing.
		Host host = Grill("press Button_Levels", "click Bowl_Buns");
		Assert.DoesNotContain("Exception", output.ToString());
		Assert.False(Lit("Level1", "LevelLock"));
		Assert.True(Lit("Level2", "LevelLock"));
		// Level 2 is locked, so pressing it starts nothing and the selection stays open.
		host.Execute("press Level2");
		Assert.True(GM.CurrentTray == null);
		Assert.True(Shown("LevelSelection"));
		Run(host, "press Level1", "wait 2");
		Serve(host);
		Serve(host);
		host.Execute("wait 1");
		Assert.True(Shown("POP_Finish_LevelMode"));
		// Serving both Level 1 trays unlocks level 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
		host.Execute("press Button_LevelSelection");
		Assert.False(Lit("Level2", "LevelLock"));
		Assert.True(Lit("Level3", "LevelLock"));
	}

	[Fact]
	public void UnlockingNeverGoesBackAndNextLevelStopsAtTheLast()
	{
		Host host = Grill();
		// Set after the scene loads, so the level buttons are built with three levels unlocked.
		PlayerPrefs.SetInt("Game_LevelsUnlocked", 3);
		Run(host, "press Button_Levels", "press Level3", "wait 2");
		for (int dish = 0; dish < 3; dish++) Serve(host);
		Run(host, "wait 1", "press Button_NextLevel");
		// From level 3, Next Level leaves CurrentLevel at 2 with a pancake tray again.
		Assert.Equal(2, GM.CurrentLevel);
		Assert.Equal(GrillManager.SecondaryType.Pancake, GM.CurrentTray.MeatType);
		Run(host, "press Button_Close", "press Button_Levels", "press Level1", "wait 2");
		Serve(host);
		Serve(host);
		// Finishing level 3 stored 4. Replaying level 1 does not lower it to 2.
		Assert.Equal(4, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
	}

	[Fact]
	public void CloseQuitMoreGamesAndRate()
	{
		Host host = Grill("press Button_Close");
		Assert.True(Shown("POP_MoreGames"));
		host.Execute("press Button_MoreGames");
		Assert.Contains("more games: ", output.ToString());
		Assert.False(Shown("POP_MoreGames"));
		Run(host, "activate POP_Finish", "press Button_Rate");
		Assert.Contains("rate: ", output.ToString());
		Run(host, "press Button_Continue", "press Button_FreePlay", "wait 2", "press Button_Close");
		Assert.True(Shown("POP_Start"));
		Assert.False(Shown("Tray"));
		Assert.True(GM.Paused);
		// Declining the quit keeps the game paused, so the raw burger drag puts nothing on the
		// grill.
		Run(host, "press Button_Close", "press Button_Quit", "press Button_QuitNo", "drag Bowl_Raw_Burger Grill");
		Assert.False(Shown("POP_Quit"));
		Assert.Equal(0, GM.ItemsOnGrill_Burger);
		Assert.False(Player.QuitCalled);
		Run(host, "press Button_Close", "press Button_Quit", "press Button_QuitYes");
		Assert.True(Player.QuitCalled);
	}

	[Fact]
	public void TheHostSaysWhatItCannotDo()
	{
		Host host = Grill("press Button_Continue", "press Button_Nothing", "click Nothing", "fly away");
		Assert.Contains("Button_Continue isn't shown", output.ToString());
		Assert.Contains("no button Button_Nothing", output.ToString());
		Assert.Contains("no active object Nothing", output.ToString());
		Assert.Contains("unknown command: fly away", output.ToString());
	}

	[Fact]
	public void TheDecorationsMoveAsTheirCodeSays()
	{
		Host host = Grill("activate Arrow_Tray", "wait 0.5");
		// After 0.5 s, the drop arrow sits at y = 30 to the nearest unit.
		Assert.Equal(30f, Host.Find("Arrow_Tray").transform.position.y, 0);
		float lowest = 360, highest = 0;
		for (int i = 0; i < 20; i++)
		{
			host.Execute("wait 0.1");
			float hand = Host.Find("Hand").transform.localEulerAngles.z, shake = Host.Find("Button_FreePlay").transform.eulerAngles.z;
			lowest = Math.Min(lowest, hand);
			highest = Math.Max(highest, hand);
			// The button's shake keeps within ±62 degrees, read through the 0–360 wrap.
			Assert.True(shake <= 62 || shake >= 298);
			Assert.InRange(Host.Find("Glow").GetComponent<Image>().color.a, -0.01f, 0.11f);
		}
		// Across 2 s of sampling, the hand swings between about 70 and 110 degrees.
		Assert.InRange(lowest, 68f, 72f);
		Assert.InRange(highest, 108f, 112f);

		Run(host, "press Button_Levels", "press Level1", "wait 2", "drag Bowl_Raw_Burger Grill", "wait 0.5");
		// Half a second into baking, the timer has turned about 30 degrees, which reads as about
		// 330.
		Assert.InRange(Host.Find("GrillSpotTimer").transform.eulerAngles.z, 325f, 335f);
		Transform arrow = Host.Find("Bowl_Buns").transform.Find("Arrow"), camera = Host.Find("Main Camera").transform;
		// The bearing from the camera to the arrow in degrees, plus 360, because the arrow sits at
		// a negative bearing and eulerAngles reports 0–360. The arrow's yaw must match it.
		double away = Math.Atan2(arrow.position.x - camera.position.x, arrow.position.z - camera.position.z) * 180 / Math.PI + 360;
		Assert.Equal(away, arrow.eulerAngles.y, 1);
	}

	[Fact]
	public void TheCustomerDrivesOnOnceItsTrayIsServed()
	{
		Host host = Grill("press Button_FreePlay", "activate Customer", "wait 4");
		DriveTroughCustomers car = Host.Find("Customer").GetComponent<DriveTroughCustomers>();
		Assert.True(car.HasOrder);
		// The car stops with its order at z ≈ 3. Five seconds after serving, it has driven on,
		// been switched off and dropped its order.
		Assert.InRange(car.transform.position.z, 3f, 3.1f);
		Assert.True(GM.CurrentTray.TrayInPlace);
		Serve(host);
		host.Execute("wait 5");
		Assert.False(car.gameObject.activeSelf);
		Assert.False(car.HasOrder);
	}
}
