/*
 * Runs the game's scripts from typed commands: Open builds each named scene from code as
 * GameObjects carrying the scripts, Wire fills their still-empty public fields by name, and
 * Host.Step plays a frame. Run turns a command into a button tap, typed text, a held key, frames
 * to wait, or a trigger or collision message. It then steps one frame and prints each object whose
 * description changed. A scene requested through Application.LoadLevel during that frame is opened
 * after the print, and Open clears the objects, buttons and printed states first. PlayerPrefs are
 * read from a tab-separated file at start and rewritten after each command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part: builds each scene the scripts name, runs frames, turns typed lines into taps,
// keys and contacts, and prints what changed.
public static class Program {

	/// <summary>
	/// One pref per line: the key, then int or string, then the value, separated by tabs.
	/// </summary>
	const string PrefsFile = "PlayerPrefs.txt";
	/// <summary>
	/// Run invokes an action only while its object is active along with all its parents, so a
	/// button inside a hidden dialog can't be tapped.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	/// <summary>
	/// Holds the last printed description of each object, so Print writes only changes; Open clears
	/// it so that a new scene prints in full.
	/// </summary>
	static readonly Dictionary<GameObject, string> states = new Dictionary<GameObject, string>();
	/// <summary>
	/// Holds the behaviours that were disabled when the scene was built, before any Start ran;
	/// Describe names each one once it is enabled, as in "Loading: shown, Image".
	/// </summary>
	static List<Behaviour> startDisabled;

	// The project's own tags, as its tag settings would define them.
	static Program() {
		Host.tags.AddRange(new[] { "Truck", "Ground" });
	}

	public static void Main() {
		if (File.Exists(PrefsFile)) {
			foreach (var line in File.ReadAllLines(PrefsFile)) {
				// Splits into at most three parts, so a string value may itself contain tabs; a
				// line with fewer than two tabs throws before any command runs.
				var p = line.Split('\t', 3);
				PlayerPrefs.values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[2];
			}
		}
		Open("LogoScreen");
		string command;
		while (Application.isPlaying && (command = Console.ReadLine()) != null) {
			try {
				Run(command);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
			// Written even after a command that failed.
			File.WriteAllLines(PrefsFile, PlayerPrefs.values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public static GameObject Obj(string name) {
		// Returns the first object built with that name, shown or hidden, or null when there is
		// none, so a command naming an unknown object throws and Main prints the error.
		return Host.objects.FirstOrDefault(g => g.name == name);
	}

	public static void Run(string command) {
		// The last part keeps its spaces: "type Name Ann Lee" gives p[2] = "Ann Lee".
		var p = command.Split(' ', 3);
		switch (p[0]) {
		case "load":
			Open(p[1]);
			return;
		case "tap":
			// An unregistered or hidden button only prints the message, but the frame below still
			// runs.
			if (buttons.TryGetValue(p[1], out var tap) && Obj(p[1]).activeInHierarchy) {
				tap();
			} else {
				Console.WriteLine("no button " + p[1] + " is shown");
			}
			break;
		case "type":
			Obj(p[1]).GetComponent<InputField>().text = p.Length > 2 ? p[2] : "";
			break;
		case "key":
			// Host.Step clears held at the end of the frame below, so GetKeyDown sees the key for
			// one frame only.
			Input.held = Enum.Parse<KeyCode>(p[1]);
			break;
		case "wait":
			// Runs round(seconds / 0.02) frames in all, counting the one after the switch: "wait
			// 6" runs 299 here plus that 1, and a wait that rounds to 0 still gets the one frame.
			for (var i = Math.Round(double.Parse(p[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 1; i--) {
				Host.Step();
			}
			break;
		case "enter":
		case "leave":
			// The collider passed is the one on the object named by p[2]; for example, "enter
			// Customer1 Truck" passes the collider named Truck.
			Obj(p[1]).SendMessage(p[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Obj(p[2]).GetComponent<Collider>());
			break;
		case "hit":
			Obj(p[1]).SendMessage("OnCollisionEnter", new Collision { collider = Obj(p[2]).GetComponent<Collider>() });
			break;
		case "rpm":
			foreach (var wheel in Host.objects.SelectMany(g => g.components).OfType<WheelCollider>()) {
				wheel.rpm = float.Parse(p[1], CultureInfo.InvariantCulture);
			}
			break;
		default:
			// Returns before stepping, so no frame passes and nothing is printed.
			Console.WriteLine("unknown command " + p[0]);
			return;
		}
		Host.Step();
		Print();
		// Opening after the print keeps the old scene's last changes in the output.
		if (Application.levelToLoad != null) {
			Open(Application.levelToLoad);
		}
	}

	static void Open(string scene) {
		Host.Clear();
		buttons.Clear();
		states.Clear();
		// Cleared before the first frame, so a LoadLevel made during the Step below is acted on
		// only after the next command.
		Application.levelToLoad = null;
		Application.loadedLevelName = scene;
		switch (scene) {
		case "LogoScreen":
			var logo = Add<LogoScreenScrip>("LogoScreenScrip");
			// Built hidden, with Name, Age and OK as its children, so OK can't be tapped until a
			// script shows the dialog.
			logo.ProfileDialog = Make("ProfileDialog", null, false);
			Add<InputField>("Name", logo.ProfileDialog);
			Add<InputField>("Age", logo.ProfileDialog);
			Button("OK", logo.OkButtonClicked, logo.ProfileDialog);
			logo.CountineButton = Button("Continue", logo.CountinueButtonClicked);
			logo.TapToCountine = Make("TapToContinue");
			break;
		case "InputFieldTest":
			var test = Add<InputFieldTestScript>("InputFieldTestScript");
			test.inputfromuser = Add<InputField>("Input");
			Add<Text>("OkText", Button("Ok", test.OkButtonClicked));
			break;
		case "MainMenu":
			var menu = Add<MainMenuScriptNew>("MainMenuScriptNew");
			Add<MainMenuAnimationScript>("MainMenuAnimationScript");
			Hidden("img1 img2 img3 img4");
			Ads();
			var menuButtons = Make("MainMenuButtons");
			Button("ShowRoom", menu.ShowRoomButtonClicked, menuButtons);
			Button("Drive", menu.DrivebuttonClicked, menuButtons);
			Button("Quit", menu.QuitButtonClicked, menuButtons);
			var rate = Make("RateUsDialog", null, false);
			Button("Like", menu.LikeButtonClicked, rate);
			Button("Later", menu.LaterButtonClicked, rate);
			var exit = Make("ExitDialog", null, false);
			Button("Yes", menu.YesButtonClicked, exit);
			Button("No", menu.NoButtonClicked, exit);
			break;
		case "LevelSelection":
			var levels = Add<LevelSelectionScript>("LevelSelectionScript");
			levels.levelimages = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Level" + i }).ToArray();
			Add<Image>("Levelimg");
			Hidden("locked");
			levels.nextbutton = Button("Next", levels.NextButtonClicked);
			for (var i = 0; i < 3; i++) {
				// Takes a copy on each pass, because otherwise the lambdas would share i and all
				// see 3.
				var level = i;
				Button("Level" + (i + 1), () => levels.LevelButtonClicked(level));
			}
			Button("Back", levels.BackButtonClicked);
			Add<AudioSource>("buttonclick");
			Add<Image>("Loading").enabled = false;
			Ads();
			break;
		case "BusSelection":
			var turntable = Add<RotateScript>("Turntable");
			turntable.speed = 30;
			var buses = Add<ObjectSelection>("ObjectSelection");
			buses.Objects = Enumerable.Range(1, 3).Select(i => Make("Bus" + i, turntable.gameObject)).ToArray();
			Button("Previous", buses.SelectPreviousObject);
			Button("Next", buses.SelectNextObject);
			break;
		case "Gameplay1":
		case "Gameplay2":
		case "Gameplay3":
			Gameplay();
			break;
		default:
			Console.WriteLine("no scene " + scene);
			break;
		}
		Wire();
		startDisabled = Host.objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => !b.enabled).ToList();
		// First frame: Start and Update of each enabled script on an active object run before the
		// scene's first print.
		Host.Step();
		Print();
	}

	static void Gameplay() {
		var game = Add<GamePlayScript>("GamePlayScript");
		game.NoOfCustomers = 2;
		game.TargetTime = 120;
		Add<Text>("PizzaText");
		Add<Text>("TimeText");
		Hidden("clock GameCompleteDialog GameFailDialog PizzaBoyChatDialog ShopKeeperChatDialog FakePizza MainCamera Main CarCanvas Map");
		Hidden("DashBoardCamera1 DashBoardCamera2 DashBoardCamera3 DashBoardCamera4 DashBoard ParkingCamera");
		foreach (var sound in new[] { "BellSound", "ChatSound", "GPSound" }) {
			Add<AudioSource>(sound);
		}
		Obj("ChatSound").audio.Play();
		var order = Add<PizzaOrderSceneScript>("PizzaOrderSceneScript");
		Make("Pizza");
		Add<Text>("pizzaboytext", Obj("PizzaBoyChatDialog"));
		Add<Text>("shopkeepertext", Obj("ShopKeeperChatDialog"));
		// Disabled at build, so Describe adds "splineMove" once a script enables it.
		Add<Animator>("pizzaBoy").gameObject.AddComponent<SWS.splineMove>().enabled = false;
		Add<Animator>("PizzaOrderCamera").enabled = false;
		Button("Skip", order.SkipButtonPressed, Make("OrderCanvas"));
		for (var i = 1; i <= 2; i++) {
			var customer = Add<PizzaDeliverypoint>("Customer" + i);
			Bar(customer.gameObject);
			customer.CustomerText = Make("CustomerText", null, false);
			customer.CustomerPizza = Make("CustomerPizza", null, false);
		}
		var voices = Add<PizzaDelieverSound>("PizzaDelieverSound");
		voices.VoiceSounds = Enumerable.Range(1, 5).Select(i => Add<AudioSource>("Voice" + i, voices.gameObject).gameObject).ToArray();
		var truck = Make("PizzaTruck");
		truck.transform.position = new Vector3(0, 1, 0);
		// Kinematic from the start; Describe prints the truck as frozen until a script clears
		// this.
		truck.AddComponent<Rigidbody>().isKinematic = true;
		Add<Collider>("Truck", truck).tag = "Truck";
		Add<Collider>("Driver", Make("Body", truck)).tag = "Player";
		for (var i = 1; i <= 4; i++) {
			Add<WheelCollider>("Wheel" + i, truck).gameObject.AddComponent<RotateWheel>();
		}
		Add<OnHurdleHit>("Hurdle");
		Add<OnObjectDrop>("Cargo");
		Add<Collider>("Ground").tag = "Ground";
		Add<Collider>("Road");
		Add<OnTargetReachedPosition>("Target");
		var parking = Add<ReachedDestinationScript>("Parking");
		parking.transform.position = new Vector3(20, 0, 30);
		parking.transform.localEulerAngles = new Vector3(0, 90, 0);
		Bar(parking.gameObject);
		// Parking and BusStop each get a child of this name, so Wire gives a field of that name on
		// either script the child under its own object.
		Make("parking path", parking.gameObject);
		Button("ParkingDone", parking.EnableCameraAgain);
		var stop = Add<ReachedParkingScript>("BusStop");
		stop.transform.position = new Vector3(-20, 0, 30);
		stop.transform.localEulerAngles = new Vector3(0, 180, 0);
		for (var i = 1; i <= 3; i++) {
			var passenger = Add<SWS.splineMove>("Passenger" + i, stop.gameObject);
			passenger.enabled = false;
			passenger.gameObject.AddComponent<Animation>();
		}
		Bar(stop.gameObject);
		Make("parking path", stop.gameObject);
		Add<Image>("doorOpen").enabled = false;
		Button("DoorOpen", stop.MoveCharacterstoDoor);
		Button("BusStopDone", stop.EnableCameraAgain);
		var objective = Add<ObjectiveDialogScript>("ObjectiveDialogScript");
		objective.Extras = new[] { Make("Animal") };
		objective.isAnimalInBus = true;
		Button("ObjectiveOK", objective.OkButtonClicked, Make("ObjectiveDialog"));
		Button("Objective", objective.ShowObjectiveDialog);
		Add<BusSelectedScript>("BusSelectedScript").Bus = truck;
		Add<ScreenShotScript>("ScreenShotScript");
		Ads();
	}

	// Each zone has its own bar.
	static void Bar(GameObject zone) {
		Make("barbg", zone, false);
		Make("barfill", zone, false).transform.localScale = new Vector3(0, 1, 1);
	}

	// As the inspector would: each field still empty gets the object named after it, a child of
	// the script's own object first.
	static void Wire() {
		foreach (var script in Host.objects.SelectMany(g => g.components).OfType<MonoBehaviour>()) {
			foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				// Only null fields are filled: fields that Open already set, and value-type
				// fields, are left alone.
				if (field.GetValue(script) != null) {
					continue;
				}
				// A child of the script's object comes first; OrderBy is stable, so otherwise the
				// first object built wins.
				var g = Host.objects.Where(o => o.name == field.Name).OrderBy(o => o.transform.parent == script.transform ? 0 : 1).FirstOrDefault();
				if (g != null) {
					// A field of any other type gets the first component that fits, or null, which
					// leaves the field empty.
					field.SetValue(script, field.FieldType == typeof(GameObject) ? g : g.components.FirstOrDefault(field.FieldType.IsInstanceOfType));
				}
			}
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool shown = true) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.SetActive(shown);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}

	static void Hidden(string names) {
		foreach (var name in names.Split(' ')) {
			Make(name, null, false);
		}
	}

	static GameObject Button(string name, Action tap, GameObject parent = null) {
		buttons[name] = tap;
		return Make(name, parent);
	}

	static void Ads() {
		Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");
	}

	static void Print() {
		// ToList comes first because removing from states while Except is still reading its keys
		// would throw.
		foreach (var gone in states.Keys.Except(Host.objects).ToList()) {
			Console.WriteLine(gone.name + ": gone");
			states.Remove(gone);
		}
		foreach (var g in Host.objects) {
			var state = Describe(g);
			if (!states.TryGetValue(g, out var old) || old != state) {
				states[g] = state;
				Console.WriteLine(g.name + ": " + state);
			}
		}
	}

	static string Describe(GameObject g) {
		// Uses activeSelf, so a shown child of a hidden parent prints as shown.
		var s = new List<string> { g.activeSelf ? "shown" : "hidden" };
		var text = g.GetComponent<Text>()?.text ?? g.GetComponent<InputField>()?.text;
		if (text != null) {
			s.Add("text \"" + text + "\"");
		}
		if (g.GetComponent<Image>()?.sprite is Sprite sprite) {
			s.Add("sprite " + sprite.name);
		}
		if (g.audio?.isPlaying == true) {
			s.Add("playing");
		}
		foreach (var (label, v, plain) in new[] { ("at", g.transform.position, "(0, 0, 0)"), ("turned", g.transform.localEulerAngles, "(0, 0, 0)"), ("scaled", g.transform.localScale, "(1, 1, 1)") }) {
			// Rounds to two places; adding 0 turns -0 into 0, so a tiny negative value prints as 0
			// and a default triple matches exactly and is left out. For example, the truck prints
			// "at (20, 1, 30)" but no scale.
			var numbers = "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(n => (Math.Round(n, 2) + 0).ToString(CultureInfo.InvariantCulture))) + ")";
			if (numbers != plain) {
				s.Add(label + " " + numbers);
			}
		}
		if (g.rigidbody?.isKinematic == true) {
			s.Add("frozen");
		}
		// Behaviours enabled from the start are never listed.
		s.AddRange(g.components.OfType<Behaviour>().Where(b => b.enabled && startDisabled.Contains(b)).Select(b => b.GetType().Name));
		var animator = g.GetComponent<Animator>();
		if (animator != null) {
			s.AddRange(new[] { "TakePizza", "Run" }.Where(animator.GetBool));
		}
		if (g.GetComponent<Animation>()?.clip is string clip) {
			s.Add(clip);
		}
		return string.Join(", ", s);
	}
}
