/*
 * Plays the example host's commands against the game's scripts and checks the objects, PlayerPrefs
 * and printed lines they leave. Before each test, Play resets the static engine state and captures
 * console output. Its helpers look objects up by name through Program.Obj, which returns the first
 * one built. Jobs walks through each scene's features from a fresh load; Rules checks edge cases
 * such as wrapping, blank input, leaving a zone early and when the rate prompt comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared scene and empty PlayerPrefs, and plays the example's commands.
public abstract class Play {
	/// <summary>
	/// Collects everything written to the console, including Print's lines and messages such as
	/// "Quit" or "ShowInterstitial".
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Runs for each test, since xUnit builds a fresh instance per test. Program's buttons and
	/// printed states are not reset here; each test's first load clears them through Open.
	/// </summary>
	protected Play() {
		Host.Clear();
		PlayerPrefs.values.Clear();
		Application.isPlaying = true;
		Console.SetOut(output);
	}

	protected string[] Lines() {
		// Split per line, so Assert.Contains matches a whole printed line and not part of one.
		return output.ToString().Split(Environment.NewLine);
	}

	/// <summary>
	/// Calls Run directly: unlike Main, a throwing command fails the test, and nothing is written
	/// to the prefs file.
	/// </summary>
	protected static void Commands(params string[] commands) {
		foreach (var command in commands) {
			Run(command);
		}
	}

	protected static bool Shown(string name) {
		// Uses activeSelf, as Describe prints it, so an object inside a hidden parent still counts
		// as shown; throws when no object has that name.
		return Obj(name).activeSelf;
	}

	protected static string[] ShownOf(params string[] names) {
		// Keeps the order of the names given, so the expected arrays list them in that order.
		return names.Where(Shown).ToArray();
	}

	protected static string TextOf(string name) {
		return Obj(name).GetComponent<Text>().text;
	}

	protected static bool Frozen() {
		return Obj("PizzaTruck").rigidbody.isKinematic;
	}
}

public class Jobs : Play {

	[Fact]
	public void ContinueOpensTheProfileFormTheFirstTimeAndTheMenuLater() {
		Commands("load LogoScreen", "tap Continue");
		Assert.True(Shown("ProfileDialog"));
		Assert.False(Shown("Continue") || Shown("TapToContinue"));
		// PlayerPrefs survive this second load, since Open clears only the scene; that is what
		// lets the second Continue behave differently.
		Commands("load LogoScreen", "tap Continue");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void OkSavesTheProfileAndOpensTheMenu() {
		// Run splits only on the first two spaces, so the name keeps its space.
		Commands("load LogoScreen", "tap Continue", "type Name Ann Lee", "type Age 12", "tap OK");
		Assert.Equal("Ann Lee", PlayerPrefs.values["UserName"]);
		Assert.Equal("12", PlayerPrefs.values["UserAge"]);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheThirdMenuLoadAsksForARatingAndLikeOpensTheStore() {
		Commands("load MainMenu", "load MainMenu", "load MainMenu");
		Assert.Contains("Advertisement.Initialize YOUR_UNITY_ADS_GAME_ID", Lines());
		Assert.True(Shown("RateUsDialog"));
		Commands("tap Like");
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.Equal(new[] { "MainMenuButtons" }, ShownOf("RateUsDialog", "MainMenuButtons"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", Lines());
	}

	[Fact]
	public void EscapeOrQuitAsksBeforeQuitting() {
		// The key is held only for the one frame that Run steps after it.
		Commands("load MainMenu", "key Escape");
		Assert.Equal(new[] { "ExitDialog" }, ShownOf("ExitDialog", "MainMenuButtons"));
		Commands("tap No");
		Assert.Equal(new[] { "MainMenuButtons" }, ShownOf("ExitDialog", "MainMenuButtons"));
		// Quit clears Application.isPlaying and prints "Quit"; the next test's constructor sets
		// isPlaying back.
		Commands("tap Quit", "tap Yes");
		Assert.Contains("Quit", Lines());
	}

	[Fact]
	public void ShowRoomAndDriveOpenTheirScenesAfterAnAd() {
		Commands("load MainMenu", "tap ShowRoom");
		Assert.Equal("BusSelection", Application.loadedLevelName);
		Commands("load MainMenu", "tap Drive");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(2, Lines().Count(l => l == "ShowInterstitial"));
	}

	[Fact]
	public void TheMenuBackgroundShowsOneImageEverySixSeconds() {
		var images = new[] { "img1", "img2", "img3", "img4" };
		Commands("load MainMenu");
		Assert.Equal(new[] { "img1" }, ShownOf(images));
		Commands("wait 6");
		Assert.Equal(new[] { "img2" }, ShownOf(images));
		// This is 24 s after the load: the cycle passes img2, img3 and img4 at 6, 12 and 18 s and
		// is back at img1.
		Commands("wait 18");
		Assert.Equal(new[] { "img1" }, ShownOf(images));
	}

	[Fact]
	public void LevelSelectionShowsEachLevelAndOpensTheUnlockedOnes() {
		PlayerPrefs.SetInt("totalLevels", 2);
		Commands("load LevelSelection");
		Assert.Equal("Level2", Obj("Levelimg").GetComponent<Image>().sprite.name);
		Commands("tap Level3");
		Assert.Equal("Level3", Obj("Levelimg").GetComponent<Image>().sprite.name);
		Assert.Equal(new[] { "locked" }, ShownOf("locked", "Next"));
		Commands("tap Level1");
		Assert.Equal(new[] { "Next" }, ShownOf("locked", "Next"));
		Commands("tap Next");
		// Loading's Image was disabled when the scene was built, so its type name is printed once
		// it is enabled.
		Assert.Contains("Loading: shown, Image", Lines());
		Assert.Equal("Gameplay1", Application.loadedLevelName);
		Commands("load LevelSelection", "tap Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("totalLevels", 4);
		// With 4 stored, the scene still opens Gameplay3, the last of the three levels.
		Commands("load LevelSelection", "tap Next");
		Assert.Equal("Gameplay3", Application.loadedLevelName);
	}

	[Fact]
	public void TheShowRoomShowsOneBusAndTurnsTheTable() {
		Commands("load BusSelection", "tap Next");
		Assert.Equal(new[] { "Bus2" }, ShownOf("Bus1", "Bus2", "Bus3"));
		Commands("wait 1");
		// The 31.2 matches 52 frames (the load's, the tap's and fifty for "wait 1") at 30 degrees
		// a second, which is 0.6 degrees per 0.02 s frame.
		Assert.Equal(31.2f, Obj("Turntable").transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void TheOrderScenePlaysOutAndSkipStartsTheLevel() {
		Commands("load Gameplay1", "wait 7");
		Assert.Equal("Take this IceCream and deliver it!!", TextOf("shopkeepertext"));
		Assert.Equal("Ok, I will Deliver it!!", TextOf("pizzaboytext"));
		Assert.Equal(new[] { "Pizza" }, ShownOf("Pizza", "FakePizza", "PizzaBoyChatDialog", "ShopKeeperChatDialog"));
		Assert.True(Obj("pizzaBoy").GetComponent<Animator>().GetBool("Run"));
		Assert.True(Obj("pizzaBoy").GetComponent<SWS.splineMove>().enabled);
		Assert.True(Obj("PizzaOrderCamera").GetComponent<Animator>().enabled);
		Commands("load Gameplay1", "wait 2", "tap Skip", "wait 6");
		Assert.Equal(new[] { "MainCamera", "Main", "CarCanvas", "Map" }, ShownOf("MainCamera", "Main", "CarCanvas", "Map", "OrderCanvas", "PizzaOrderCamera", "pizzaBoy"));
		Assert.Equal("", TextOf("shopkeepertext"));
		Assert.True(Obj("GPSound").audio.isPlaying);
		Assert.False(Obj("ChatSound").audio.isPlaying);
		Assert.Equal("01 : 53", TextOf("TimeText"));
	}

	[Fact]
	public void StayingInACustomersZoneDeliversThePizza() {
		Commands("load Gameplay1", "enter Customer1 Truck");
		// Obj returns the first barbg and barfill, the ones under Customer1, which Gameplay builds
		// first.
		Assert.Equal(new[] { "barbg", "barfill" }, ShownOf("barbg", "barfill"));
		Commands("wait 2.3");
		Assert.NotNull(Obj("Customer1"));
		// 2.3 s is still short of delivery; 0.2 s more crosses it, and the destroyed customer
		// leaves the host at the end of that frame.
		Commands("wait 0.2");
		Assert.Null(Obj("Customer1"));
		Assert.Equal(new[] { "CustomerText", "CustomerPizza" }, ShownOf("CustomerText", "CustomerPizza"));
		Assert.Equal("1 / 2", TextOf("PizzaText"));
		Assert.Single(Enumerable.Range(1, 5), i => Obj("Voice" + i).audio.isPlaying);
	}

	[Fact]
	public void DeliveringToEveryCustomerCompletesTheLevelAndRunningOutOfTimeFailsIt() {
		Commands("load Gameplay1", "wait 1");
		Assert.Equal("", TextOf("TimeText"));
		Commands("tap ObjectiveOK", "tap Skip");
		Assert.Equal("0 / 2", TextOf("PizzaText"));
		Assert.Equal("01 : 59", TextOf("TimeText"));
		Commands("enter Customer1 Truck", "wait 2.5", "enter Customer2 Truck", "wait 2.5");
		Assert.True(Shown("GameCompleteDialog"));
		Assert.True(Frozen());
		// With PlayerPrefs cleared by the constructor, completing Gameplay1 stores totalLevels 2.
		Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
		// The new load resets Time.time; after 89 s neither the clock nor the bell is on yet, and
		// 1 s more brings both.
		Commands("load Gameplay1", "tap Skip", "wait 89");
		Assert.False(Shown("clock") || Obj("BellSound").audio.isPlaying);
		Commands("wait 1");
		Assert.True(Shown("clock") && Obj("BellSound").audio.isPlaying);
		Commands("wait 31");
		// This is 121 s after Skip, past the TargetTime of 120 that Gameplay sets, so only the
		// fail dialog shows.
		Assert.Equal(new[] { "GameFailDialog" }, ShownOf("GameCompleteDialog", "GameFailDialog"));
	}

	[Fact]
	public void HazardsFailTheLevelAndTheTargetCompletesIt() {
		Commands("load Gameplay1", "hit Hurdle Road");
		Assert.True(Shown("GameFailDialog"));
		Commands("load Gameplay1", "hit Cargo Ground");
		Assert.True(Shown("GameFailDialog"));
		Commands("load Gameplay1", "enter Target Truck");
		Assert.True(Shown("GameCompleteDialog"));
	}

	[Fact]
	public void ParkingSnapsTheTruckIntoTheSpotAndCompletesTheLevel() {
		Commands("load Gameplay1", "tap ObjectiveOK", "tap Skip", "enter Parking Truck", "wait 2.5");
		Assert.Contains("PizzaTruck: shown, at (20, 1, 30), turned (0, 90, 0), frozen", Lines());
		// FindChild searches direct children only.
		Assert.Null(Obj("Parking").transform.FindChild("parking path"));
		Assert.Equal(new[] { "ParkingCamera", "GameCompleteDialog" }, ShownOf("MainCamera", "ParkingCamera", "GameCompleteDialog"));
		Commands("tap ParkingDone");
		Assert.False(Frozen());
		Assert.Equal(new[] { "MainCamera" }, ShownOf("MainCamera", "ParkingCamera"));
	}

	[Fact]
	public void AtTheBusStopThePassengersWalkAndTheStopIsRemoved() {
		// BusStop is entered with the Driver collider, which is tagged Player, and not with Truck.
		Commands("load Gameplay1", "tap ObjectiveOK", "tap Skip", "enter BusStop Driver", "wait 2.5");
		Assert.Contains("PizzaTruck: shown, at (-20, 1, 30), turned (0, 180, 0), frozen", Lines());
		Assert.Equal(new[] { "ParkingCamera" }, ShownOf("MainCamera", "ParkingCamera"));
		Assert.True(Obj("doorOpen").GetComponent<Image>().enabled);
		Commands("tap DoorOpen");
		Assert.False(Obj("doorOpen").GetComponent<Image>().enabled);
		foreach (var passenger in new[] { "Passenger1", "Passenger2", "Passenger3" }) {
			Assert.True(Obj(passenger).GetComponent<SWS.splineMove>().enabled);
			Assert.Equal("walk", Obj(passenger).GetComponent<Animation>().clip);
		}
		Commands("tap BusStopDone");
		Assert.False(Frozen());
		Assert.Null(Obj("BusStop"));
		Assert.Equal(new[] { "MainCamera" }, ShownOf("MainCamera", "ParkingCamera"));
	}

	[Fact]
	public void ConfirmingTheObjectiveShowsTheExtrasAndFreesTheBus() {
		Commands("load Gameplay1");
		// Animal is built shown, so the objective script is what hides it.
		Assert.False(Shown("Animal"));
		Assert.True(Frozen());
		Commands("tap ObjectiveOK");
		Assert.Equal(new[] { "Animal" }, ShownOf("Animal", "ObjectiveDialog"));
		Assert.False(Frozen());
		Commands("tap Objective");
		Assert.Equal(new[] { "ObjectiveDialog" }, ShownOf("Animal", "ObjectiveDialog"));
	}

	[Fact]
	public void OkCopiesTheTypedText() {
		Commands("load InputFieldTest", "type Input hello there", "tap Ok");
		Assert.Equal("hello there", TextOf("OkText"));
	}

	[Fact]
	public void WheelsTurnWithTheirRpm() {
		// Only the frame stepped after "rpm 36" turns the wheels; the load's frame ran with an rpm
		// of 0.
		Commands("load Gameplay1", "rpm 36");
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(6f, Obj("Wheel" + i).transform.localEulerAngles.x, 2));
	}

	[Fact]
	public void FSavesTheNextScreenshotAtTwiceTheResolution() {
		PlayerPrefs.SetInt("ImageName", 4);
		Commands("load Gameplay1", "key F");
		// The stored 4 becomes Image5.png, at superSize 2.
		Assert.Contains("CaptureScreenshot Image5.png 2", Lines());
		Assert.Equal(5, PlayerPrefs.GetInt("ImageName"));
	}
}

public class Rules : Play {

	[Fact]
	public void OnlyBeatingTheNewestLevelUnlocksTheNext() {
		// Level1 is below the newest unlocked level, so beating it leaves 2 stored; the next load
		// selects Level2 by default, and reaching its Target raises the count to 3.
		PlayerPrefs.SetInt("totalLevels", 2);
		Commands("load LevelSelection", "tap Level1", "tap Next", "enter Target Truck");
		Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
		Commands("load LevelSelection", "tap Next", "enter Target Truck");
		Assert.Equal("Gameplay2", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
	}

	[Fact]
	public void TheRatePromptReturnsEveryThirdLoadUntilRated() {
		var prompts = new List<int>();
		for (var load = 1; load <= 9; load++) {
			Commands("load MainMenu");
			if (Shown("RateUsDialog")) {
				prompts.Add(load);
			}
			// When the dialog is hidden, the tap only prints "no button ... is shown", yet it
			// still costs a frame.
			Commands(load < 6 ? "tap Later" : "tap Like");
		}
		// The prompt comes on loads 3 and 6; after Like on load 6, load 9 stays silent.
		Assert.Equal(new[] { 3, 6 }, prompts);
	}

	[Fact]
	public void BlankProfileFieldsFallBack() {
		// "type Name" with no text clears the field, and Age is never typed.
		Commands("load LogoScreen", "tap Continue", "type Name", "tap OK");
		Assert.Equal("Player", PlayerPrefs.values["UserName"]);
		Assert.Equal("00", PlayerPrefs.values["UserAge"]);
	}

	[Fact]
	public void TheShowRoomWrapsAtBothEnds() {
		Commands("load BusSelection", "tap Previous");
		Assert.Equal(new[] { "Bus3" }, ShownOf("Bus1", "Bus2", "Bus3"));
		Commands("tap Next");
		Assert.Equal(new[] { "Bus1" }, ShownOf("Bus1", "Bus2", "Bus3"));
	}

	[Fact]
	public void LeavingAZoneEarlyResetsTheBarAndDeliversNothing() {
		// 2 s is short of the 2.5 s that delivers.
		Commands("load Gameplay1", "enter Customer1 Truck", "wait 2", "leave Customer1 Truck");
		Assert.False(Shown("barfill"));
		Assert.Equal(0f, Obj("barfill").transform.localScale.x);
		Commands("enter Customer1 Truck", "wait 2");
		Assert.NotNull(Obj("Customer1"));
		Assert.Equal("0 / 2", TextOf("PizzaText"));
	}

	[Fact]
	public void CargoHittingAnythingButGroundIsIgnored() {
		// Road is untagged and Truck carries the tag Truck, so neither is Ground.
		Commands("load Gameplay1", "hit Cargo Road", "hit Cargo Truck");
		Assert.False(Shown("GameFailDialog"));
		Assert.DoesNotContain("ShowInterstitial", Lines());
	}

	[Fact]
	public void TheCountdownPadsSecondsUnderTen() {
		Commands("load Gameplay1", "tap Skip", "wait 55");
		Assert.Equal("01 : 04", TextOf("TimeText"));
	}
}
