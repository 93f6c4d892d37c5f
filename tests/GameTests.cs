/*
 * Plays the game's scenes through the same Scenes.Build and Engine.Frame that the example host
 * uses, then checks each screen's rules: the splash and ad requests, the menu camera, skin
 * selection, level unlocking, stations, finish, timers, health, screen scaling and the back key.
 * Scenes, coroutines, PlayerPrefs, Constants, AdsManager and Screen are all static, so a test
 * resets the values it depends on and never runs beside another. The helpers load a scene, play a
 * span of seconds as whole frames, start a level through the level selection screen as a player
 * would, and send the collisions and triggers the engine would.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// One frame of game time, the same as the host uses, so the waits in seconds match its frames.
	/// </summary>
	const float dt = Scenes.FrameTime;

	static void Load (string scene)
	{
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel (scene);
	}

	/// <summary>
	/// Plays whole frames, e.g. 1.9 s gives 19 frames.
	/// </summary>
	static void Play (float seconds)
	{
		// Rounding keeps float division from losing a frame: 1.9f / 0.1f comes out just under 19,
		// and truncating it would play 18.
		for (int i = 0; i < Math.Round (seconds / dt); i++) {
			Engine.Frame (dt);
		}
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	/// <summary>Chooses the level on the level selection screen and plays its first frame.</summary>
	static StationCollision StartLevel (int level, int unlocked)
	{
		PlayerPrefs.SetInt ("levelsUnlocked", unlocked);
		Load ("LevelSelection");
		Engine.Frame (dt);
		Find ("LevelSelection").GetComponent<levelselectioncontrol> ().levelButton (level);
		Engine.Frame (dt);
		return Find ("Ramp").GetComponent<StationCollision> ();
	}

	static void Hit (GameObject target)
	{
		// Sends the collision to the truck body, where the health script listens, with the
		// target's Collider as the thing hit.
		Find ("truck_front_body").SendMessage ("OnCollisionEnter", new Collision { collider = target.GetComponent<Collider> () });
	}

	static Transform ArrowTarget ()
	{
		return Find ("Arrow").GetComponent<arrowlookat2> ().target1;
	}

	[Fact]
	public void SplashLoadsTheAdsThenMainMenuAfterTwoSeconds ()
	{
		// Both fields are static, so earlier tests could have left the networks loaded or requests
		// recorded.
		AdsManager.networksLoaded = false;
		AdsManager.requested.Clear ();
		Load ("SplashScreen");
		Engine.Frame (dt);
		Assert.Equal (new[] { "Admob", "AdmobGP" }, AdsManager.requested);
		// Counting from the first frame at time 0.1, 2 seconds end at 2.1: after 20 frames the
		// splash still shows, and the 21st loads the menu.
		Play (1.9f);
		Assert.Equal ("SplashScreen", Application.loadedLevelName);
		Play (0.1f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuCameraCirclesTheTruck ()
	{
		Load ("MainMenu");
		var camera = Find ("Main Camera").transform;
		Engine.Frame (dt);
		// From (0, 2, -10) it faces the truck at the origin raised by 1, then moves 0.2 to its right.
		Assert.Equal (Math.Atan2 (1, 10) * 180 / Math.PI, camera.localRotation.eulerAngles.x, 3);
		Assert.Equal (0, camera.localRotation.eulerAngles.y, 3);
		Assert.Equal (0.2, camera.position.x, 4);
		// 160 frames; the camera must have passed to the far side (z above 0) while staying about
		// 10 units from the truck.
		Play (16);
		Assert.True (camera.position.z > 0);
		Assert.InRange (Math.Sqrt (camera.position.x * camera.position.x + camera.position.z * camera.position.z), 10, 10.5);
	}

	[Fact]
	public void TurntableTurnsOneDegreeAFrame ()
	{
		Load ("JeepSelection");
		// Three frames turn the turntable one degree each.
		Play (0.3f);
		Assert.Equal (3, Find ("Player").transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void SkinArrowsChangeTheSkinAndSelectStoresIt ()
	{
		Load ("JeepSelection");
		Engine.Frame (dt);
		var control = Find ("SelectionControl").GetComponent<jeepselectioncontrol> ();
		control.forwardArrow ();
		control.forwardArrow ();
		// Forward twice from skin 0 and back once leaves index 1, shown as Skin1.
		control.backwardArrow ();
		Assert.Equal ("Skin1", Find ("Player").transform.GetChild (0).renderer.material.mainTexture.name);
		control.selectButton ();
		Assert.Equal (1, PlayerPrefs.GetInt ("TextureValue"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Load ("JeepSelection");
		Find ("SelectionControl").GetComponent<jeepselectioncontrol> ().backButton ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SkinArrowsStopAtTheFirstAndFourthSkin ()
	{
		Load ("JeepSelection");
		Engine.Frame (dt);
		var control = Find ("SelectionControl").GetComponent<jeepselectioncontrol> ();
		var material = Find ("Player").transform.GetChild (0).renderer.material;
		// Back at the first skin stays at Skin0; the five forwards then stop at index 3 rather
		// than running past the four textures.
		control.backwardArrow ();
		Assert.Equal ("Skin0", material.mainTexture.name);
		for (int i = 0; i < 5; i++) {
			control.forwardArrow ();
		}
		Assert.Equal (3, jeepselectioncontrol.counter);
		Assert.Equal ("Skin3", material.mainTexture.name);
	}

	[Fact]
	public void OnlyAnUnlockedLevelCanBeChosenAndLevelOneIsOpenAtTheFirstPlay ()
	{
		// Cleared so levelsUnlocked reads 0 and Start opens only level 1; level 2 is then refused
		// and nothing is stored or loaded.
		PlayerPrefs.DeleteAll ();
		Load ("LevelSelection");
		Engine.Frame (dt);
		var choice = Find ("LevelSelection").GetComponent<levelselectioncontrol> ();
		choice.levelButton (2);
		Assert.Equal (0, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		choice.levelButton (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartShowsTheHighScoreAndResetsTheRun ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("HighScore", 25);
		// Seeds 7 into each run counter so the check below shows the level's start resetting them
		// to 0.
		Constants.NowScore = Constants.station = Constants.station1 = Constants.changePath = 7;
		StartLevel (8, 8);
		Assert.Equal ("25", Program.Label ("HighScoreText"));
		Assert.Equal ("0", Program.Label ("ScoreText"));
		Assert.Equal (new[] { 0, 0, 0, 0 }, new[] { Constants.NowScore, Constants.station, Constants.station1, Constants.changePath });
		foreach (var hidden in new[] { "FinishingLine", "Animals2", "Station1", "Animals4" }) {
			Assert.Null (Find (hidden));
		}
		// At level 7 Animals4 shows from the start, so which objects begin hidden depends on the
		// level number.
		StartLevel (7, 8);
		Assert.NotNull (Find ("Animals4"));
	}

	[Fact]
	public void FirstStationBoardsTheAnimalsThenOpensTheFinish ()
	{
		var level = StartLevel (3, 3);
		var truck = Find ("truck_front_body").GetComponent<Rigidbody> ();
		// A forward speed is set so the test can see the station stop the truck and make it
		// kinematic.
		truck.velocity = new Vector3 (0, 0, 5);
		Program.Reach (level.station);
		Assert.Equal ("10", Program.Label ("ScoreText"));
		Assert.True (level.stationAnimals[0].GetComponent<hoMove> ().enabled);
		Assert.True (truck.isKinematic);
		Assert.Equal (0, truck.velocity.z);
		Assert.Equal (-45.96814f, level.transform.localRotation.eulerAngles.x);
		// The finish opens 7 seconds after the station: missing at 6.9 s, present one frame later
		// along with the next animal group.
		Play (6.9f);
		Assert.Null (Find ("FinishingLine"));
		Play (0.1f);
		Assert.Null (Find ("Animals1"));
		Assert.NotNull (Find ("Animals2"));
		Assert.NotNull (Find ("FinishingLine"));
		Assert.Same (level.finishingline.transform, ArrowTarget ());
		Assert.False (truck.isKinematic);
		Assert.Equal (0, level.transform.localRotation.eulerAngles.x);
	}

	[Fact]
	public void SecondStationHoldsTheTruckThenOpensTheFinish ()
	{
		var level = StartLevel (9, 9);
		Program.Reach (level.station);
		// At level 9 the first station opens the second station, not the finish, after 8 seconds.
		Play (8);
		Assert.NotNull (Find ("Station1"));
		Assert.Same (level.station1.transform, ArrowTarget ());
		Assert.Null (Find ("FinishingLine"));
		Program.Reach (level.station1);
		Assert.Equal ("20", Program.Label ("ScoreText"));
		Assert.True (level.station1Animals2[0].GetComponent<hoMove> ().enabled);
		Assert.False (level.station1Animals[0].GetComponent<hoMove> ().enabled);
		// The second station's other group starts walking only after a further wait, and the
		// finish shows 8 seconds after that.
		Play (8);
		Assert.True (level.station1Animals[0].GetComponent<hoMove> ().enabled);
		Assert.Null (Find ("Animals4"));
		Play (8);
		Assert.NotNull (Find ("Animals4"));
		Assert.NotNull (Find ("FinishingLine"));
		Assert.Same (level.finishingline.transform, ArrowTarget ());
	}

	[Fact]
	public void FinishUnlocksTheNextLevelSavesTheHighScoreAndCompletes ()
	{
		PlayerPrefs.DeleteAll ();
		var level = StartLevel (3, 3);
		Program.Reach (level.station);
		Play (7);
		Program.Reach (level.finishingline);
		// Two goals at 10 points each give 20; level 3 unlocks level 4, and 20 beats the cleared
		// high score of 0.
		Assert.Equal ("20", Program.Label ("ScoreText"));
		Assert.Equal (4, PlayerPrefs.GetInt ("levelsUnlocked"));
		Assert.Equal (20, PlayerPrefs.GetInt ("HighScore"));
		// The level-complete panel appears one second after the finish, not at once.
		Play (0.9f);
		Assert.Null (Find ("LevelCompletePanel"));
		Play (0.1f);
		Assert.NotNull (Find ("LevelCompletePanel"));
	}

	[Fact]
	public void FinishCountsOnlyAfterTheStationAndAReplayUnlocksNothing ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("HighScore", 30);
		var level = StartLevel (2, 4);
		// Reaching the finish before the station scores nothing.
		Program.Reach (level.finishingline);
		Assert.Equal ("0", Program.Label ("ScoreText"));
		Program.Reach (level.station);
		Play (8);
		Program.Reach (level.finishingline);
		Assert.Equal ("20", Program.Label ("ScoreText"));
		// Finishing level 2 with 4 already unlocked leaves 4, and 20 does not replace the higher
		// saved 30.
		Assert.Equal (4, PlayerPrefs.GetInt ("levelsUnlocked"));
		Assert.Equal (30, PlayerPrefs.GetInt ("HighScore"));
	}

	[Fact]
	public void ArrowTurnsToFaceItsTarget ()
	{
		var level = StartLevel (1, 1);
		// With the arrow at (0, 2, 0) and the station at (50, 2, 0), the direction is straight
		// along x, so atan2(50, 0) gives a 90 degree turn.
		level.station.transform.position = new Vector3 (50, 2, 0);
		Engine.Frame (dt);
		Assert.Equal (90, Find ("Arrow").transform.localRotation.eulerAngles.y, 3);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsThenGameOver ()
	{
		StartLevel (1, 1);
		var counter = Find ("TimerText").GetComponent<TimeCounter> ();
		// After one frame, 125.7 s left shows as 2 minutes and 5 whole seconds.
		counter.time = 125.8f;
		Engine.Frame (dt);
		Assert.Equal ("02:05", Program.Label ("TimerText"));
		// 0.45 less one frame leaves 0.35 s, shown as 00:00; the game-over panel waits for the
		// next frame.
		counter.time = 0.45f;
		Engine.Frame (dt);
		Assert.Equal ("00:00", Program.Label ("TimerText"));
		Assert.Null (Find ("GameOverPanel"));
		Engine.Frame (dt);
		Assert.NotNull (Find ("GameOverPanel"));
	}

	[Fact]
	public void WaveTimerShowsTheWholeSecondsLeft ()
	{
		// "Wave" matches no scene branch, so the scene is empty and the test builds its own timer
		// object.
		Load ("Wave");
		var wave = new GameObject ("WaveTimer");
		var timer = wave.AddComponent<TimerTextScript> ();
		timer.TimerMinutesText = wave.AddComponent<TextMesh> ();
		Constants.TimeForWave = 5;
		Engine.Frame (dt);
		// One frame takes 0.1 from 5, and the label shows only the 4 whole seconds.
		Assert.Equal (4.9, Constants.TimeForWave, 4);
		Assert.Equal ("4", timer.TimerMinutesText.text);
	}

	[Fact]
	public void PathHitsCostHealthAtMostEveryThreeSecondsUntilGameOver ()
	{
		StartLevel (1, 1);
		var bar = Find ("HealthBar").GetComponent<Image> ();
		Hit (Find ("Path"));
		// Each hit takes the 0.25 damage share from a full bar.
		Assert.Equal (0.75f, bar.fillAmount);
		Play (2.9f);
		// A hit 2.9 s after the last one is ignored; at 3 s the next counts, leaving 0.5.
		Hit (Find ("Path"));
		Assert.Equal (0.75f, bar.fillAmount);
		Play (0.1f);
		Hit (Find ("Path"));
		Play (3);
		Hit (Find ("Path"));
		// The fourth counted hit brings the bar to 0 and shows the game-over panel.
		Assert.Equal (0.25f, bar.fillAmount);
		Assert.Null (Find ("GameOverPanel"));
		Play (3);
		Hit (Find ("Path"));
		Assert.NotNull (Find ("GameOverPanel"));
	}

	[Fact]
	public void AnAnimalHitEndsTheLevelAtOnce ()
	{
		var level = StartLevel (1, 1);
		Hit (Find ("Path"));
		// Hitting an animal ends the level even with three quarters of the health left.
		Hit (level.stationAnimals[0]);
		Assert.NotNull (Find ("GameOverPanel"));
	}

	[Fact]
	public void ScreenHelpersScaleFromTheDesignLayout ()
	{
		// Screen size is static, so it is set to the 960 by 640 layout before and restored after.
		Screen.width = 960;
		Screen.height = 640;
		var sprite = new GameObject ("Sprite").transform;
		sprite.localScale = new Vector3 (2, 3, 1);
		Assert.Equal (480, Utils.getX (480), 3);
		Assert.Equal (2, Utils.getMultiObjectX (sprite), 4);
		Assert.Equal (3, Utils.getMultiObjectY (sprite), 4);
		Screen.width = 1920;
		Screen.height = 1080;
		// The change in aspect from 960x640 to 1920x1080, about 1.185; the helpers are expected to
		// scale x-related values by it.
		float factor = 640f / 960f * 1920f / 1080f;
		Assert.Equal (960, Utils.getX (480), 3);
		Assert.Equal (540, Utils.getY (320), 3);
		Assert.Equal (960, Utils.percX (480), 3);
		Assert.Equal (540, Utils.percY (320), 3);
		var v = Utils.getVector3 (new Vector3 (1, 2, 3));
		Assert.Equal (new[] { factor, 2, 3 }, new[] { v.x, v.y, v.z }, (a, b) => Math.Abs (a - b) < 1e-4);
		Assert.Equal (3 * factor, Utils.getMultiObjectY (sprite), 4);
		Assert.Equal (5 * factor, Utils.getMultiObjPosX (5), 4);
		sprite.localPosition = new Vector3 (10, 5, 0);
		Utils.makeMultiresObject (sprite);
		// Expects makeMultiresObject to scale only the x of scale and position by the factor,
		// leaving y as it was.
		Assert.Equal (new[] { 2 * factor, 3, 10 * factor, 5 }, new[] { sprite.localScale.x, sprite.localScale.y, sprite.localPosition.x, sprite.localPosition.y }, (a, b) => Math.Abs (a - b) < 1e-4);
		Screen.width = 960;
		Screen.height = 640;
	}

	[Fact]
	public void BackKeyAndInternetChecks ()
	{
		// A pressed key counts until the end of the next frame, when Engine.Frame clears the key
		// set.
		Input.Press (KeyCode.Escape);
		Assert.True (new Utils ().isBackKeyPressed ());
		Engine.Frame (dt);
		Assert.False (new Utils ().isBackKeyPressed ());
		// Carrier data and local network both count as connected; only NotReachable does not.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True (Utils.isInternetConnected ());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.True (Utils.isInternetConnected ());
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False (Utils.isInternetConnected ());
	}
}
