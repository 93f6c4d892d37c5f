// The host's part: Unity can't run here, so this program builds each scene's objects in code, as the
// scene would hold them, plays frames through the engine stand-in's loop, presses the buttons a player
// presses and sends the physics events the engine would. It prints what each scene shows.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each played frame advances the clock by this much, so ten frames make one second of game
	/// time, e.g. the 2 s splash or 7 s station waits.
	/// </summary>
	public const float FrameTime = 0.1f;

	/// <summary>Builds the objects of the named scene; Application.LoadLevel calls it.</summary>
	public static void Build (string name)
	{
		Console.WriteLine ("-- " + name);
		// Names that match no branch, such as "Wave", build nothing, leaving an empty scene.
		if (name == "SplashScreen") {
			Make ("SplashScreen").AddComponent<UISplashScreen> ();
		} else if (name == "MainMenu") {
			var camera = Make ("Main Camera").AddComponent<livemenuscript> ();
			camera.transform.position = new Vector3 (0, 2, -10);
			// The camera is placed 10 units behind the truck at the origin and gets the truck as
			// its target; y and translateX are the values the menu camera script reads.
			camera.target = Make ("Truck");
			camera.y = 1;
			camera.translateX = 0.2f;
		} else if (name == "JeepSelection") {
			var player = Make ("Player");
			player.AddComponent<roatatejeepselection> ();
			var body = Make ("JeepBody");
			body.transform.parent = player.transform;
			// The four skins are created before the body's renderer, so the body can show skin 0
			// at the start, matching the selection's first index.
			var control = Make ("SelectionControl").AddComponent<jeepselectioncontrol> ();
			control.maintexture = new Texture[4];
			for (int i = 0; i < 4; i++) {
				control.maintexture[i] = new Texture { name = "Skin" + i };
			}
			body.AddComponent<Renderer> ().material.mainTexture = control.maintexture[0];
		} else if (name == "LevelSelection") {
			Make ("LevelSelection").AddComponent<levelselectioncontrol> ();
		} else if (name.StartsWith ("Level")) {
			// Cuts the five letters of "Level", so "Level10" gives 10; any other name starting
			// with "Level" would make int.Parse throw.
			BuildLevel (int.Parse (name.Substring (5)));
		}
	}

	static void BuildLevel (int level)
	{
		var truck = Make ("truck_front_body");
		truck.AddComponent<Rigidbody> ();
		truck.AddComponent<collisionhealthdown> ();
		var ramp = Make ("Ramp");
		ramp.transform.parent = truck.transform;
		var arrow = Make ("Arrow");
		arrow.transform.parent = truck.transform;
		arrow.transform.position = new Vector3 (0, 2, 0);
		// Tagged "Path", so it gets a Collider; the tests hit it to cost the truck health.
		Make ("Path", "Path");
		Make ("ScoreText").AddComponent<Text> ();
		Make ("HighScoreText").AddComponent<Text> ();

		var broadcaster = Make ("Broadcaster").AddComponent<Broadcaster> ();
		broadcaster.levelCompletePanel = Make ("LevelCompletePanel");
		broadcaster.gameOverPanel = Make ("GameOverPanel");
		// Hidden at start: GameObject.Find skips inactive objects, so the host and tests read a
		// panel's Find result as "not shown yet".
		broadcaster.levelCompletePanel.SetActive (false);
		broadcaster.gameOverPanel.SetActive (false);
		broadcaster.healthBar = Make ("HealthBar").AddComponent<Image> ();

		var timer = Make ("TimerText");
		var counter = timer.AddComponent<TimeCounter> ();
		counter.TimerMinutesText = timer.AddComponent<Text> ();
		counter.gameover = broadcaster.gameOverPanel;
		// The countdown starts at 180 seconds, which is three minutes.
		counter.time = 180;

		var stations = ramp.AddComponent<StationCollision> ();
		stations.station = Make ("Station", "Station", 0, 50);
		stations.finishingline = Make ("FinishingLine", "FinishingLine", 0, 150);
		stations.Animals1 = Make ("Animals1");
		stations.Animals2 = Make ("Animals2");
		stations.Animals3 = Make ("Animals3");
		stations.Animals4 = Make ("Animals4");
		stations.stationAnimals = Group ("Cow");
		// Only levels 8 to 10 get a second station with its own two animal groups; lower levels
		// leave those fields unset.
		if (level >= 8) {
			stations.station1 = Make ("Station1", "Station1", 40, 100);
			stations.station1Animals2 = Group ("Sheep");
			stations.station1Animals = Group ("Goat");
		}
		// The arrow first points at the station; StationCollision retargets it as goals open.
		arrow.AddComponent<arrowlookat2> ().target1 = stations.station.transform;
	}

	/// <summary>A tagged object is one the truck touches, so it has a collider.</summary>
	static GameObject Make (string name, string tag = null, float x = 0, float z = 0)
	{
		// The constructor itself registers the object in the scene list, so nothing else is needed
		// for Find or the frame loop to see it.
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, 0, z);
		if (tag != null) {
			o.tag = tag;
			o.AddComponent<Collider> ();
		}
		return o;
	}

	/// <summary>A group of two animals that walk (hoMove) once switched on.</summary>
	static GameObject[] Group (string name)
	{
		var group = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			group[i] = Make (name + (i + 1), "Animals");
			// Starts disabled, so an animal stands still until a station's script switches its
			// hoMove on.
			group[i].AddComponent<hoMove> ().enabled = false;
		}
		return group;
	}
}

public static class Program
{
	public static int Main (string[] args)
	{
		// With no argument, the run plays level 1 only.
		int last = 1;
		// A number outside 1 to 10, or text that is not a number, gets the usage line and exit
		// code 1 before any scene is loaded.
		if (args.Length > 0 && (!int.TryParse (args[0], out last) || last < 1 || last > 10)) {
			Console.WriteLine ("usage: dotnet run --project example -- N, with N a level from 1 to 10");
			return 1;
		}
		// Must be set before the first LoadLevel, or that call would clear the scene and build
		// nothing.
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel ("SplashScreen");
		// Plays frames until the splash screen's own timer loads the main menu.
		Play (() => Application.loadedLevelName == "MainMenu");
		for (int i = 0; i < 5; i++) {
			Engine.Frame (Scenes.FrameTime);
			// Looked up again each frame rather than cached, since a scene change would replace
			// the camera object.
			var camera = GameObject.Find ("Main Camera").transform;
			Console.WriteLine ("   camera at ({0:0.00}, {1:0.00}), facing {2:0.0} degrees", camera.position.x, camera.position.z, camera.localRotation.eulerAngles.y);
		}

		// The main menu's play button opens the truck selection.
		Application.LoadLevel ("JeepSelection");
		// One frame runs the selection scripts' Start before any button is pressed.
		Engine.Frame (Scenes.FrameTime);
		var control = GameObject.Find ("SelectionControl").GetComponent<jeepselectioncontrol> ();
		control.forwardArrow ();
		control.forwardArrow ();
		control.backwardArrow ();
		// Child 0 is JeepBody, the only object parented to Player.
		Console.WriteLine ("   skin shown: " + GameObject.Find ("Player").transform.GetChild (0).renderer.material.mainTexture.name);
		// Selecting saves the skin index and moves on to the level selection scene, which the loop
		// below plays.
		control.selectButton ();
		Console.WriteLine ("   TextureValue stored: " + PlayerPrefs.GetInt ("TextureValue"));

		for (int level = 1; level <= last; level++) {
			// This frame runs levelselectioncontrol.Start, which opens level 1 on a first play.
			Engine.Frame (Scenes.FrameTime);
			Console.WriteLine ("   levels unlocked: " + PlayerPrefs.GetInt ("levelsUnlocked") + "; choosing Level" + level);
			// The level loads only if it is unlocked; each finished level unlocks the next, which
			// is what lets the loop reach level N.
			GameObject.Find ("LevelSelection").GetComponent<levelselectioncontrol> ().levelButton (level);
			// A second frame runs the new level's Start methods, so the labels are filled before
			// the first report.
			Engine.Frame (Scenes.FrameTime);
			Report ("start");
			Reach (GameObject.Find ("Station"));
			Report ("at the station");
			if (level >= 8) {
				Play (() => GameObject.Find ("Station1") != null);
				Report ("station1 shows");
				Reach (GameObject.Find ("Station1"));
				Report ("at station1");
			}
			// The finish line appears only some seconds after the last station is reached, so the
			// loop plays frames until Find sees it.
			Play (() => GameObject.Find ("FinishingLine") != null);
			Report ("finish line shows");
			Reach (GameObject.Find ("FinishingLine"));
			// The level ends once either panel is active; Find returns null while both stay
			// hidden.
			Play (() => GameObject.Find ("LevelCompletePanel") != null || GameObject.Find ("GameOverPanel") != null);
			Report ("finished");
			Application.LoadLevel ("LevelSelection");
		}
		return 0;
	}

	static void Play (Func<bool> until)
	{
		// Stops after at most 1000 frames, which is 100 seconds of game time, even if the
		// condition never becomes true.
		for (int i = 0; i < 1000 && !until (); i++) {
			Engine.Frame (Scenes.FrameTime);
		}
	}

	/// <summary>The truck touches the target: the engine sends the trigger to the ramp.</summary>
	public static void Reach (GameObject target)
	{
		// Stands in for the physics trigger: the Ramp carries StationCollision, which receives the
		// target's Collider and tells goals apart by tag.
		GameObject.Find ("Ramp").SendMessage ("OnTriggerEnter", target.GetComponent<Collider> ());
	}

	static void Report (string when)
	{
		// Panels show only while active, since Find skips hidden ones.
		Console.WriteLine ("   {0}: time {1}, score {2}, high score {3}, arrow points at {4}{5}{6}", when,
			Label ("TimerText"), Label ("ScoreText"), Label ("HighScoreText"),
			GameObject.Find ("Arrow").GetComponent<arrowlookat2> ().target1.gameObject.name,
			GameObject.Find ("LevelCompletePanel") != null ? ", level-complete panel shown" : "",
			GameObject.Find ("GameOverPanel") != null ? ", game-over panel shown" : "");
	}

	public static string Label (string name)
	{
		// Throws if the object or its Text is missing, so it only works inside a built level.
		return GameObject.Find (name).GetComponent<Text> ().text;
	}
}
