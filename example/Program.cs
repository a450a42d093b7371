// Plays the engine's part: builds the two scenes from the game's scripts, with the fields that the
// Inspector would set, and runs a frame after each typed command.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Scene 0 is loaded and one frame runs before the first command, so its scripts have had Awake
	/// and Start by then. The loop ends when ReadLine returns null at the end of input, and every
	/// command, known or not, is followed by one more frame.
	/// </summary>
	static void Main () {
		Register ();
		Application.LoadLevel (0);
		SceneManager.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The limit of four parts keeps spaces inside the optional TEXT: "click Obj Method a
			// b" gives words[3] = "a b".
			var words = line.Split (' ', 4);
			switch (words [0]) {
			case "click":
				// Find prints "No object ..." and returns null for a missing or inactive object,
				// and the ?. then skips the send.
				Find (words [1])?.SendMessage (words [2], words.Length > 3 ? words [3] : null);
				break;
			case "hit":
				Hit (words [1]);
				break;
			case "wait":
				// Run turns seconds into whole frames of the loop's fixed step, so "wait 1" runs
				// 50 frames of 0.02 s.
				SceneManager.Run (float.Parse (words [1]));
				break;
			case "show":
				Show ();
				break;
			default:
				Console.WriteLine ("Commands: click OBJECT METHOD [TEXT], hit NAME, wait SECONDS, show");
				break;
			}
			// A scene loaded by a command is built at once, so this frame gives its new scripts
			// their Awake and Start.
			SceneManager.Frame ();
		}
	}

	public static void Register () {
		// Clear lets Register be called again, as each test does, without adding the scenes twice;
		// the list order gives the build indices, MainMenu 0 and Play 1.
		SceneManager.scenes.Clear ();
		SceneManager.scenes.Add (MainMenu);
		SceneManager.scenes.Add (Play);
	}

	// The player's character controller runs into the object.
	public static void Hit (string name) {
		// Nothing is sent when the target is missing; otherwise the message goes to the scripts on
		// Player, which Play gives a PlayerHit.
		var target = Find (name);
		if (target != null)
			Find ("Player")?.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { collider = target.GetComponent<Collider> () });
	}

	static GameObject Find (string name) {
		var found = GameObject.Find (name);
		if (found == null)
			Console.WriteLine ("No object " + name);
		return found;
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		// Only active objects are listed, and each position prints with one decimal per axis.
		foreach (var g in SceneManager.objects.Where (g => g.activeSelf)) {
			var text = g.GetComponent<Text> ();
			Console.WriteLine (g.name + " " + g.transform.position + (text == null ? "" : " \"" + text.text + "\""));
		}
	}

	static void MainMenu () {
		var ui = Make<MainUIManager> ("MainUIManager");
		// Only Main starts active; the other three menus start hidden.
		ui.menues = new [] { Obj ("Main"), Obj ("ModeSelect", false), Obj ("Settings", false), Obj ("LevelSelect", false) };
		ui.soundON = Obj ("SoundON");
		ui.soundOFF = Obj ("SoundOFF");
		ui.loadingScreen = Obj ("LoadingScreen");
		Set (ui, "moreGames", "https://example.com/more-games");
		Set (ui, "rateGame", "https://example.com/rate");
		// Range(2, 9) gives Lock2 to Lock10, nine objects, with Lock2 first in the array.
		Set (Make<LevelLockedController> ("LevelLockedController"), "Locks", Enumerable.Range (2, 9).Select (i => Obj ("Lock" + i)).ToArray ());
		Ads ();
		var dino = Make<DinoSoundController> ("DinoSound");
		var source = dino.gameObject.AddComponent<AudioSource> ();
		source.clip = new AudioClip { name = "Dino" };
		// The source carries a clip named "Dino", so playing it prints "DinoSound plays Dino".
		Set (dino, "dinoSound", source);
	}

	static void Play () {
		var gm = Make<GameManager> ("GameManager");
		gm.allUi = Obj ("HUD");
		gm.timer = Obj ("Timer").AddComponent<Text> ();
		gm.txtScore = Obj ("Score").AddComponent<Text> ();
		gm.msgTxt = Obj ("Msg").AddComponent<Text> ();
		gm.pauseBtn = Obj ("PauseBtn");
		gm.playBtn = Obj ("PlayBtn");
		gm.menus = new [] { Obj ("PauseMenu", false), Obj ("GameOverMenu", false), Obj ("LevelCompleteMenu", false) };
		// PlayPos1 to PlayPos10 stand at x = 10, 20 … 100, so each start position is distinct.
		gm.playPos = Enumerable.Range (1, 10).Select (i => Obj ("PlayPos" + i, true, new Vector3 (i * 10, 0, 0))).ToArray ();
		gm.myPlayer = Obj ("Player");
		gm.myPlayer.AddComponent<PlayerHit> ();
		gm.myPlayer.AddComponent<Animation> ();
		gm.loadingScreen = Obj ("LoadingScreen");
		gm.gameState = Obj ("GameState");
		gm.RateUrl = "https://example.com/rate";
		gm.MoreUrl = "https://example.com/more-games";
		// Each of these objects gets the Hitable tag and a Collider; Hit hands that Collider to
		// the player in a ControllerColliderHit.
		foreach (var name in new [] { "Mill", "light_2", "Barrel-1", "Rock" }) {
			var hitable = Obj (name, true, new Vector3 (0, 0, 5));
			hitable.tag = "Hitable";
			hitable.AddComponent<Collider> ();
		}
		var audio = Make<AudioManager> ("AudioManager");
		audio.gameObject.AddComponent<AudioSource> ();
		audio.audioName = new [] { "Dino", "Mill", "Container", "Barrel", "smash" };
		// One clip is made per name, in the same order, and each clip carries its name.
		audio.audioClip = audio.audioName.Select (n => new AudioClip { name = n }).ToArray ();
		Make<UIManager> ("UIManager");
		Ads ();
	}

	/// <summary>
	/// Both scenes call this, so each scene builds its own AdsController and Interstitial.
	/// </summary>
	static void Ads () {
		var ads = Make<AdsController> ("AdsController");
		ads.gameObject.AddComponent<AdmobBanner> ().bannerID = "ca-app-pub-0000000000000000/1111111111";
		Make<Interstitial> ("Interstitial").interstitialID = "ca-app-pub-0000000000000000/2222222222";
	}

	/// <summary>
	/// The GameObject constructor adds the object to SceneManager.objects, so it is part of the
	/// loaded scene.
	/// </summary>
	static T Make<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	static GameObject Obj (string name, bool active = true, Vector3 position = new Vector3 ()) {
		var g = new GameObject (name);
		g.SetActive (active);
		g.transform.position = position;
		return g;
	}

	// Sets a private [SerializeField] field, as the Inspector does.
	static void Set (object script, string field, object value) {
		// A misspelled or public field makes GetField return null, and SetValue then throws
		// NullReferenceException.
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
	}
}
