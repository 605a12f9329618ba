// The host's part, which Unity plays for these scripts: builds the menu (level 0) and the race
// (level 1) in code with the game's own classes, plays the device's input and the wheels' physics,
// and steps frames on the engine stand-in in stubs/. Every value printed is one the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main stages a whole session on one thread; every frame goes through Frame, which steps the
/// engine and then prints only the watched values that changed, so the console reads as a log of
/// what the scripts did.
/// </summary>
static class Program
{
	/// <summary>
	/// Name to getter; each getter runs after every frame, so it must cope with objects that are
	/// hidden or gone after a level reload.
	/// </summary>
	static readonly Dictionary<string, Func<object>> watched = new Dictionary<string, Func<object>>();
	/// <summary>
	/// Last text printed per name; a name with no entry yet always prints on its first frame.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	static void Main()
	{
		// LoadLevel clears the scene and pending coroutines before calling buildLevel, so this
		// must be set first; level 0 builds the menu and any other index the race.
		Application.buildLevel = level => { if (level == 0) Menu(); else Race(); };
		Application.LoadLevel(0);
		// Set before any frame, so the menu's scripts already see car 3 as selected when Start and
		// Update first run.
		PlayerPrefs.SetInt("Selected", 3);
		// Six quarter-second frames give 1.5 s of real and scaled time, past the second after
		// which MenuTests expect the playing panel to replace the loading panel.
		for (int i = 0; i < 6; i++) Frame(0.25f);
		Console.WriteLine("Menu: loading panel shown " + Shown("Panel - Loading") + ", playing panel shown " + Shown("Panel - Playing"));
		Console.WriteLine("Selected-car highlight at " + GameObject.Find("Select").transform.localPosition);
		Console.WriteLine("Price markers shown: " + string.Join(" ", Enumerable.Range(1, 6).Where(car => Shown("Price " + car))));
		// SendMessage reaches every component on Loader; MenuTests show this reloads level 0, so
		// the menu is rebuilt with its loading panel active again.
		GameObject.Find("Loader").SendMessage("OnFailedToReceiveAdInterstitial");
		Console.WriteLine("Ad failed: level " + Application.loadedLevel + " built again, loading panel shown " + Shown("Panel - Loading"));

		Application.LoadLevel(1);
		GameObject player = GameObject.Find("Player");
		// The rear-left wheel is the one CarControleScript reads for speed; the front-left shows
		// the tilt steering.
		WheelCollider rear = Wheel(player, "RL"), front = Wheel(player, "FL");
		GameObject ai = GameObject.Find("AI1");
		// Label yields null, printed as empty, while its object is inactive, as Position is until
		// the in-game panel is shown.
		Watch("countdown", () => Label("Countdown"));
		Watch("time scale", () => Time.timeScale);
		Watch("position", () => Label("Position"));
		Watch("AI1 steer", () => Wheel(ai, "FL").steerAngle.ToString("F0"));
		Watch("AI1 rear torque", () => Wheel(ai, "RL").motorTorque);
		Watch("player rear torque / brake", () => rear.motorTorque.ToString("F0") + " / " + rear.brakeTorque);
		// LoadLevel does not reset realtimeSinceStartup, so the loop below stops at 14 s since
		// start: 50 frames after the menu's 1.5 s.
		Watch("player front steer", () => front.steerAngle.ToString("F0"));
		while (Time.realtimeSinceStartup < 14) Frame(0.25f);

		// Default tag "Untagged", so CarGameScript ignores it and only each car's PosCounter
		// counts the pass.
		var checkpoint = new GameObject("Checkpoint").AddComponent<Collider>();
		foreach (string car in new[] { "AI1", "AI2", "AI3", "AI4", "AI5", "Player" }) GameObject.Find(car).SendMessage("OnTriggerEnter", checkpoint);
		// By the formula CarControleScript uses, 6 × 0.4 × 400 × 60 / 1000 = 57.6; AICarTests show
		// the AI taking its speed from this wheel the same way.
		Wheel(ai, "RL").rpm = 400;
		// Rows are seconds, columns AI1, AI2 and Player, added to the one each already has: totals
		// 3/3/2, 5/3/4, 5/3/5, 6/3/5, so with only strictly greater counts ahead the player goes
		// 3rd, 2nd, 1st, 2nd.
		int[,] checkpointsPassed = { { 2, 2, 1 }, { 2, 0, 2 }, { 0, 0, 1 }, { 1, 0, 0 } };
		for (int second = 0; second < 4; second++)
		{
			Console.WriteLine($"-- second {second + 1}: " + new[] { "no touch, tilt 0.4", "two touches at speed", "two touches, rolling back", "touches lifted" }[second]);
			// PlayerCarTests show two touches braking at forward speed and reversing once the
			// wheel is still or rolling back.
			Input.touchCount = second == 1 || second == 2 ? 2 : 0;
			Input.acceleration = new Vector3(0.4f, 0, 0);
			// CarControleScript turns 300 rpm into 6 × 0.4 × 300 × 60 / 1000 = 43.2, rounded to
			// 43, and −50 rpm into −7.2, rounded to −7.
			rear.rpm = second == 2 ? -50 : 300;
			player.transform.rigidbody.velocity = new Vector3(0, 0, rear.rpm / 20);
			for (int car = 0; car < 3; car++)
				for (int i = 0; i < checkpointsPassed[second, car]; i++) GameObject.Find(new[] { "AI1", "AI2", "Player" }[car]).SendMessage("OnTriggerEnter", checkpoint);
			// Four quarter-second frames make one second per row; AI1 moves 3 along z each frame,
			// towards Waypoint 0 at (0, 0, 50).
			for (int i = 0; i < 4; i++)
			{
				ai.transform.position += new Vector3(0, 0, 3);
				Frame(0.25f);
			}
		}
		// The Finish tag makes CarGameScript copy the place shown by the last frame into
		// FinalPosition and show the finish panel.
		var finishLine = new GameObject("Finish line") { tag = "Finish" }.AddComponent<Collider>();
		player.SendMessage("OnTriggerEnter", finishLine);
		// The panel is active now, so this frame starts lblPlacement, which writes the place, here
		// 2nd.
		Frame(0.25f);
		Console.WriteLine("Finish: placement label " + Label("Panel - Finish"));
		// RaceTests show OnClick setting timeScale back to 1 and reloading the current level, so
		// the finish panel is rebuilt hidden.
		GameObject.Find("Restart").SendMessage("OnClick");
		Console.WriteLine("Restart: level " + Application.loadedLevel + " built again, time scale " + Time.timeScale + ", finish panel shown " + Shown("Panel - Finish"));
		for (float restarted = Time.realtimeSinceStartup; Time.realtimeSinceStartup < restarted + 12;) Frame(0.25f);
	}

	static void Watch(string name, Func<object> value) => watched[name] = value;

	/// <summary>Steps one frame and prints each watched value that changed.</summary>
	static void Frame(float seconds)
	{
		Engine.Step(seconds);
		foreach (var (name, value) in watched.Select(w => (w.Key, w.Value()?.ToString() ?? "")))
			if (!shown.TryGetValue(name, out string before) || before != value)
				Console.WriteLine($"[{Time.realtimeSinceStartup,5:F2}s] {name}: {(shown[name] = value)}");
	}

	/// <summary>
	/// Find skips inactive objects, so a panel hidden with NGUITools.SetActive, and each of its
	/// children, reads as not shown.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Null when the object is missing, inactive or has no UILabel.
	/// </summary>
	static string Label(string name) => ((UILabel)GameObject.Find(name)?.GetComponent(typeof(UILabel)))?.text;

	/// <summary>
	/// Searches the car and all its descendants; First throws if no wheel has that name.
	/// </summary>
	static WheelCollider Wheel(GameObject car, string name) =>
		(WheelCollider)car.transform.GetComponentsInChildren(typeof(WheelCollider)).First(w => w.gameObject.name == name);

	static GameObject Child(string name, GameObject parent, Vector3 position = default)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = position;
		return child;
	}

	/// <summary>
	/// The playing panel is hidden only after Select and the price markers are attached, because
	/// NGUITools.SetActive reaches just the children present then; Loader hangs from the root, so
	/// it stays active.
	/// </summary>
	static void Menu()
	{
		var root = new GameObject("UI Root");
		Child("Panel - Loading", root);
		GameObject playing = Child("Panel - Playing", root);
		Child("Loader", root).AddComponent<loadingScript>().playingPanel = playing;
		Child("Select", playing).AddComponent<pctSelect>();
		for (int car = 1; car <= 6; car++)
		{
			GameObject marker = Child("Price " + car, playing);
			var money = marker.AddComponent<pctMoney>();
			(money.CarNumber, money.ThisObject) = (car, marker);
		}
		NGUITools.SetActive(playing, false);
	}

	/// <summary>
	/// Countdown hangs from the root, not the in-game panel, so it runs while that panel and the
	/// finish panel stay hidden.
	/// </summary>
	static void Race()
	{
		var root = new GameObject("UI Root");
		GameObject inGame = Child("Panel - InGame", root);
		GameObject countdown = Child("Countdown", root);
		countdown.AddComponent<UILabel>();
		countdown.AddComponent<countDown>().inGame = inGame;
		GameObject positionObject = Child("Position", inGame);
		positionObject.AddComponent<UILabel>();
		var position = positionObject.AddComponent<lblPosition>();
		GameObject finish = Child("Panel - Finish", root);
		finish.AddComponent<UILabel>();
		finish.AddComponent<lblPlacement>();
		Child("Restart", finish).AddComponent<btnRestart>();

		var path = new GameObject("Path");
		// Waypoints are local to the path, so in world space they form a square: (0,0,50),
		// (50,0,50), (50,0,0) and (0,0,0).
		path.transform.position = new Vector3(0, 0, 50);
		Child("Waypoint 0", path);
		Child("Waypoint 1", path, new Vector3(50, 0, 0));
		Child("Waypoint 2", path, new Vector3(50, 0, -50));
		Child("Waypoint 3", path, new Vector3(0, 0, -50));

		var aiCars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject car = aiCars[i] = new GameObject("AI" + (i + 1));
			// AI cars start at x = −6, −3, 0, 3 and 6; the player at 9.
			car.transform.position = new Vector3(3 * i - 6, 0, 0);
			car.AddComponent<Rigidbody>();
			car.AddComponent<AudioSource>();
			car.AddComponent<PosCounter>();
			var script = car.AddComponent<AICarScript>();
			(script.pathGroup, script.isControll, script.gearRatio) = (path.transform, true, new[] { 50, 100, 150, 200 });
			(script.wheelFL, script.wheelFR, script.wheelRL, script.wheelRR) = (AddWheel(car, "FL"), AddWheel(car, "FR"), AddWheel(car, "RL"), AddWheel(car, "RR"));
		}

		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(9, 0, 0);
		player.AddComponent<Rigidbody>();
		// The wheels are separate objects made after the player, so each frame CarControleScript
		// computes currentSpeed before the wheel scripts' FixedUpdate runs.
		var control = player.AddComponent<CarControleScript>();
		var game = player.AddComponent<CarGameScript>();
		player.AddComponent<PosCounter>();
		foreach (string name in new[] { "FL", "FR", "RL", "RR" })
		{
			WheelCollider wheel = AddWheel(player, name);
			var script = wheel.gameObject.AddComponent<WheelScriptAndroid>();
			script.typeOfWheel = name[0] == 'F' ? wheelTypes.Steer : wheelTypes.Motor;
			script.handBreakable = name[0] == 'R';
			script.wheelTransform = Child(name + " mesh", player).transform;
			if (name == "RL") control.wheelRL = wheel;
		}
		(game.positionLabel, game.finishPanel) = (position, finish);
		(position.Player, position.AI1, position.AI2, position.AI3, position.AI4, position.AI5) = (player, aiCars[0], aiCars[1], aiCars[2], aiCars[3], aiCars[4]);
		// Hidden after all their children exist, for the same reason as in Menu.
		NGUITools.SetActive(inGame, false);
		NGUITools.SetActive(finish, false);
	}

	static WheelCollider AddWheel(GameObject car, string name)
	{
		// Left wheels at x −1, right at +1; front at z 1.5, rear at −1.5; all 0.5 above the body.
		var wheel = Child(name, car, new Vector3(name[1] == 'L' ? -1 : 1, 0.5f, name[0] == 'F' ? 1.5f : -1.5f)).AddComponent<WheelCollider>();
		(wheel.radius, wheel.suspensionDistance) = (0.4f, 0.2f);
		// Full grip as the baseline; PlayerCarTests show the wheel scripts cutting it to 0.05 and
		// 0.085 while braking or slipping and restoring 1.
		wheel.forwardFriction.stiffness = wheel.sidewaysFriction.stiffness = 1;
		return wheel;
	}
}
