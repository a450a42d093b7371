/*
 * Builds the two scenes with Program's own builders and checks the game's menus, timer, scoring,
 * ads and sounds through what is printed, which objects are active, Text contents and saved prefs.
 * A new instance is made for each test, and its constructor captures console output, registers the
 * scenes again and resets the time scale, because engine state is static and carries over between
 * tests. Open and Click run one frame after each load or message, so the scripts' Awake, Start and
 * Update take effect before any check. Saved prefs live in a file and also carry over, so most
 * tests first set the prefs they depend on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test opens a scene through the start's own scene methods and acts as the start does.
public class GameTests {
	static readonly string[] mainMenus = { "Main", "ModeSelect", "Settings", "LevelSelect" };
	static readonly string[] playMenus = { "PauseMenu", "GameOverMenu", "LevelCompleteMenu" };
	static readonly string[] sound = { "SoundON", "SoundOFF" };
	static readonly string[] buttons = { "PauseBtn", "PlayBtn" };
	/// <summary>
	/// Debug.Log writes to the console, so once Console.SetOut points here this gathers all game
	/// and engine output.
	/// </summary>
	StringWriter log = new StringWriter ();

	public GameTests () {
		Console.SetOut (log);
		Program.Register ();
		// Pausing and game over leave timeScale at 0, and a 0 carried into the next test would
		// make its frames add no time.
		Time.timeScale = 1;
	}

	/// <summary>
	/// LoadLevel builds the scene at once, and the frame that follows gives its scripts Awake and
	/// Start.
	/// </summary>
	static void Open (int scene) {
		Application.LoadLevel (scene);
		SceneManager.Frame ();
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so clicking an inactive or missing one throws
	/// NullReferenceException.
	/// </summary>
	static void Click (string obj, string method) {
		GameObject.Find (obj).SendMessage (method);
		SceneManager.Frame ();
	}

	/// <summary>
	/// Unlike GameObject.Find, this also returns inactive objects and takes the first of that name;
	/// it throws if there is none.
	/// </summary>
	static GameObject Obj (string name) { return SceneManager.objects.First (g => g.name == name); }

	/// <summary>
	/// Active names are joined in the given order: with only SoundOFF active, {"SoundON",
	/// "SoundOFF"} gives "SoundOFF", and with none active it gives "".
	/// </summary>
	static string Shown (string[] names) { return string.Join (" ", names.Where (n => Obj (n).activeSelf)); }

	static string Text (string name) { return Obj (name).GetComponent<Text> ().text; }

	// What was printed since the last call.
	string Log () {
		var text = log.ToString ();
		// Emptying the writer's buffer makes the next call return only what was printed after this
		// one.
		log.GetStringBuilder ().Clear ();
		return text;
	}

	/// <summary>
	/// Splitting gives one more piece than there are occurrences: "a x b x" split on "x" gives
	/// three pieces, so the count is 2.
	/// </summary>
	static int Count (string text, string line) { return text.Split (line).Length - 1; }

	/// <summary>
	/// Mode 1 and Level1 are saved before Open(1), so the new scene already sees them in its first
	/// frame.
	/// </summary>
	static void Career (int level) {
		PlayerPrefs.SetInt ("Mode", 1);
		PlayerPrefs.SetInt ("Level1", level);
		Open (1);
	}

	static string CareerMessage (int target, int seconds) {
		return "Hit Objects! Earn '" + target + "' Points  in '" + seconds + "' Seconds.";
	}

	[Fact]
	public void MainMenuShowsTheSavedSoundAndUnlockedLevels () {
		PlayerPrefs.SetInt ("LevelUnlock", 4);
		PlayerPrefs.SetInt ("Sound", 0);
		Open (0);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("SoundOFF", Shown (sound));
		// With LevelUnlock 4, Lock2 to Lock4 are hidden and Lock5 to Lock10 stay shown.
		Assert.Equal ("Lock5 Lock6 Lock7 Lock8 Lock9 Lock10", Shown (Enumerable.Range (2, 9).Select (i => "Lock" + i).ToArray ()));

		PlayerPrefs.SetInt ("Sound", 1);
		Open (0);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("SoundON", Shown (sound));
	}

	[Fact]
	public void MenuButtonsMoveBetweenMenus () {
		Open (0);
		Log ();
		Click ("MainUIManager", "Play");
		Assert.Equal ("ModeSelect", Shown (mainMenus));
		Assert.Contains ("AdMob interstitial shows", Log ());
		Click ("MainUIManager", "Back");
		Assert.Equal ("Main", Shown (mainMenus));
		Click ("MainUIManager", "Setting");
		Assert.Equal ("Settings", Shown (mainMenus));
		Click ("MainUIManager", "Home");
		Assert.Equal ("Main", Shown (mainMenus));
		Click ("MainUIManager", "Play");
		Click ("MainUIManager", "CarrerMode");
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Assert.Equal ("LevelSelect", Shown (mainMenus));
		Click ("MainUIManager", "BackToModeSeletionFromLevelSelection");
		Assert.Equal ("ModeSelect", Shown (mainMenus));
	}

	[Fact]
	public void SoundButtonsSetAndSaveTheVolume () {
		Open (0);
		Click ("MainUIManager", "SoundOFF");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("SoundOFF", Shown (sound));
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Click ("MainUIManager", "SoundON");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("SoundON", Shown (sound));
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses () {
		PlayerPrefs.SetInt ("Mode", 2);
		Open (0);
		Click ("MainUIManager", "MoreGames");
		Click ("MainUIManager", "RateGame");
		Open (1);
		Click ("GameManager", "Rate");
		Click ("GameManager", "More");
		var opened = Log ().Split ('\n').Where (l => l.StartsWith ("OpenURL")).Select (l => l.Trim ());
		Assert.Equal (new [] { "OpenURL https://example.com/more-games", "OpenURL https://example.com/rate",
			"OpenURL https://example.com/rate", "OpenURL https://example.com/more-games" }, opened);
	}

	[Fact]
	public void LevelButtonOpensTheCareerLevel () {
		Open (0);
		Click ("MainUIManager", "Play");
		Click ("MainUIManager", "CarrerMode");
		Click ("MainUIManager", "LevelThree");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (CareerMessage (700, 50), Text ("Msg"));
		Assert.Equal (Obj ("PlayPos3").transform.position, Obj ("Player").transform.position);
		// 3.1 s is 155 frames of 0.02 s; after that Find no longer sees Msg, so it is inactive or
		// gone.
		SceneManager.Run (3.1f);
		Assert.Null (GameObject.Find ("Msg"));
	}

	[Fact]
	public void FreeModeHasNoCountdown () {
		Open (0);
		Click ("MainUIManager", "Play");
		Click ("MainUIManager", "FreeMode");
		Assert.Equal (2, PlayerPrefs.GetInt ("Mode"));
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("Hit Objects! Earn Maximum points, No Time Limit! ", Text ("Msg"));
		Assert.Contains (Obj ("Player").transform.position, Enumerable.Range (1, 10).Select (i => Obj ("PlayPos" + i).transform.position));
		SceneManager.Run (1);
		Assert.Null (Text ("Timer"));
	}

	[Fact]
	public void TimerCountsDownToGameOver () {
		Career (10);
		// Level 10 allows 150 s. Open has run one 0.02 s frame, so 02:29 shows; after 100 s more
		// it is 00:49, and 51 s more reaches zero.
		Assert.Equal ("02:29", Text ("Timer"));
		SceneManager.Run (100);
		Assert.Equal ("00:49", Text ("Timer"));
		Log ();
		SceneManager.Run (51);
		Assert.Equal ("00:00", Text ("Timer"));
		Assert.Equal ("GameOverMenu", Shown (playMenus));
		Assert.False (Obj ("HUD").activeSelf);
		Assert.Equal (0, Time.timeScale);
		// The game over must show exactly one interstitial, not one per frame.
		Assert.Equal (1, Count (Log (), "AdMob interstitial shows"));
	}

	[Fact]
	public void RammingScoresRaisesTheObjectAndPlaysItsSound () {
		PlayerPrefs.SetInt ("Mode", 2);
		Open (1);
		int score = 0;
		// Each entry pairs the object to ram with the name of the clip it should play.
		foreach (var hit in new [] { "Mill Mill", "light_2 Container", "Barrel-1 Barrel", "Rock smash" }) {
			var names = hit.Split (' ');
			Log ();
			Program.Hit (names [0]);
			Assert.Contains ("Player animates ramAttack", Log ());
			SceneManager.Run (0.5f);
			Assert.True (Obj (names [0]).transform.position.y > 0);
			Assert.Equal ((score += 5).ToString (), Text ("Score"));
			Assert.Contains ("AudioManager plays " + names [1], Log ());
		}
		// Five seconds after its ram, Rock is back at its start (0, 0, 5) and no longer marked as
		// hit.
		SceneManager.Run (5);
		Assert.Equal (new Vector3 (0, 0, 5), Obj ("Rock").transform.position);
		Assert.False (Obj ("Rock").GetComponent<HitAbleObject> ().isHit);

		// Contact over two frames is one ram, two objects rammed at once both rise, and an object
		// rammed again stays up for its own 5 seconds.
		Program.Hit ("Mill");
		SceneManager.Frame ();
		Program.Hit ("Mill");
		Program.Hit ("Barrel-1");
		SceneManager.Run (1);
		// The two-frame contact with Mill scores once and Barrel-1 once, 5 each, so 10 in all.
		Assert.Equal ((score + 10).ToString (), Text ("Score"));
		Assert.True (Obj ("Mill").transform.position.y > 0 && Obj ("Barrel-1").transform.position.y > 0);
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelButTheLast () {
		foreach (int level in new [] { 9, 10 }) {
			Career (level);
			for (int i = 0; i < 500; i++)
				GameObject.Find ("GameManager").SendMessage ("AddScore");
			// Before 10 s no menu is up; after 10.1 s level 9 shows LevelCompleteMenu with time
			// stopped, while level 10, the last, shows none and keeps running.
			SceneManager.Run (9.9f);
			Assert.Equal ("", Shown (playMenus));
			SceneManager.Run (0.2f);
			Assert.Equal (level == 9 ? "LevelCompleteMenu" : "", Shown (playMenus));
			Assert.Equal (level == 9 ? 0 : 1, Time.timeScale);
		}
	}

	[Fact]
	public void NextLevelReplayAndHome () {
		PlayerPrefs.SetInt ("LevelUnlock", 3);
		Career (3);
		Click ("GameManager", "NextLevel");
		Assert.Equal (4, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelUnlock"));
		Assert.Equal (CareerMessage (1000, 60), Text ("Msg"));
		Click ("GameManager", "Replay");
		Assert.Equal (CareerMessage (1000, 60), Text ("Msg"));
		Click ("GameManager", "Home");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal ("Lock5", Shown (new [] { "Lock4", "Lock5" }));

		// Replaying an earlier level keeps the levels already unlocked.
		PlayerPrefs.SetInt ("LevelUnlock", 8);
		Career (2);
		Click ("GameManager", "NextLevel");
		Assert.Equal (8, PlayerPrefs.GetInt ("LevelUnlock"));
	}

	[Fact]
	public void PauseAndResume () {
		PlayerPrefs.SetInt ("Mode", 2);
		Open (1);
		Log ();
		Click ("GameManager", "ResumeLevel");
		Assert.Equal ("PauseMenu", Shown (playMenus));
		Assert.Equal ("PlayBtn", Shown (buttons));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Unity Ads: video ad shows", Log ());
		Click ("GameManager", "ResumeLevel");
		Assert.Equal ("", Shown (playMenus));
		Assert.Equal ("PauseBtn", Shown (buttons));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CameraSetupCyclesTheSavedCameraValue () {
		// CameraSetup is called directly with no frame, and the saved value must cycle 1, 2, 3, 4
		// and back to 1.
		var ui = new GameObject ("UIManager").AddComponent<UIManager> ();
		PlayerPrefs.SetInt ("CameraValue", 1);
		foreach (int next in new [] { 2, 3, 4, 1 }) {
			ui.CameraSetup ();
			Assert.Equal (next, PlayerPrefs.GetInt ("CameraValue"));
		}
	}

	[Fact]
	public void DinoSoundsRepeat () {
		PlayerPrefs.SetInt ("Mode", 2);
		Open (1);
		AssertPlays ("AudioManager plays Dino", 1);
		var audio = Obj ("AudioManager").GetComponent<AudioManager> ();
		audio.Play ("Bell");
		Assert.False (audio.clipFound);

		Open (0);
		AssertPlays ("DinoSound plays Dino", 2);
	}

	// First after the given seconds, then every 5.
	void AssertPlays (string line, float first) {
		// With first = 1: no play by 0.9 s, one by 1.1 s, none by 5.9 s and one by 6.1 s. Run
		// rounds each span to whole frames, so 0.9 s runs 45 frames.
		foreach (var (seconds, count) in new [] { (first - 0.1f, 0), (0.2f, 1), (4.8f, 0), (0.2f, 1) }) {
			SceneManager.Run (seconds);
			Assert.Equal (count, Count (Log (), line));
		}
	}

	[Fact]
	public void AdsShowThroughAdsController () {
		Open (0);
		var inter = GameObject.Find ("Interstitial");
		// Showing directly uses up the loaded ad, since a load shows only once, so the
		// controller's next call reports it is not loaded; the test expects the call after that to
		// show.
		inter.GetComponent<Interstitial> ().ShowAdmobInter ();
		AdsController.instance.showAdmobInter ();
		Assert.Contains ("Not Loaded AdmobInter", Log ());
		AdsController.instance.showAdmobInter ();
		Assert.Contains ("AdMob interstitial shows", Log ());
		AdsController.instance.ShowAdmobBanner ();
		Assert.Contains ("AdMob banner shows", Log ());
		AdsController.instance.HideAdmobBanner ();
		Assert.Contains ("AdMob banner hides", Log ());

		Open (1);
		// Scene 1 builds its own Interstitial, yet exactly one object of that name must remain,
		// and it must be the one from scene 0.
		Assert.Same (inter, SceneManager.objects.Single (g => g.name == "Interstitial"));
	}

	[Fact]
	public void InterstitialShowsOnTheSecondStartToo () {
		// A new empty working directory means the first start finds no PlayerPrefs.txt, and the
		// second start sees whatever the first one saved.
		var dir = Directory.CreateTempSubdirectory ().FullName;
		for (int start = 1; start <= 2; start++) {
			var run = Process.Start (new ProcessStartInfo ("dotnet", typeof (Program).Assembly.Location) {
				WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true });
			run.StandardInput.WriteLine ("click MainUIManager Play");
			// Closing input makes ReadLine return null, which ends Program's loop after the one
			// command.
			run.StandardInput.Close ();
			Assert.Contains ("AdMob interstitial shows", run.StandardOutput.ReadToEnd ());
			run.WaitForExit ();
		}
	}

	[Fact]
	public void LevelTableSetsTimeAndTarget () {
		// Both tables are indexed by level - 1: level 3 allows 50 s and needs 700 points.
		int[] seconds = { 30, 40, 50, 60, 70, 80, 90, 100, 120, 150 };
		int[] targets = { 300, 500, 700, 1000, 1200, 1500, 2000, 2200, 2350, 2500 };
		for (int level = 1; level <= 10; level++) {
			Career (level);
			Assert.Equal (CareerMessage (targets [level - 1], seconds [level - 1]), Text ("Msg"));
		}
	}

	[Fact]
	public void LevelOutsideTheTableKeepsTheInspectorTime () {
		PlayerPrefs.SetInt ("Mode", 1);
		PlayerPrefs.SetInt ("Level1", 11);
		Application.LoadLevel (1);
		// The value is set after the scene is built but before its first frame, so the scripts
		// start from 45 s, and one frame later 00:44 shows.
		Obj ("GameManager").GetComponent<GameManager> ().timeLeft = 45;
		SceneManager.Frame ();
		Assert.Equal ("00:44", Text ("Timer"));
	}
}
