/*
 * Runs one play session in the gameplay scene. Start reads the saved Mode and Level1 values to set
 * the time limit, target score and spawn point, and Update counts the career clock down. AddScore
 * raises the static Score, and CheckLevel compares it to the target. Pause, time-out and
 * level-complete each show one menu through LevelLoad and set Time.timeScale to 0. Progress lives
 * in PlayerPrefs, so the reloaded scene's Start reads the Level1 value that NextLevel writes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;


public class GameManager : MonoBehaviour {

	public GameObject allUi;
	public Text timer;
	public float timeLeft;
	
	/// <summary>
	/// Static, so it outlives this instance, but Start zeroes it on every scene load. Each AddScore
	/// adds 5, so level 1's 300-point target takes 60 hits.
	/// </summary>
	public static int Score;
	int tScore;
	int uScore;
	public GameObject[] levels;

	public GameObject[] playPos; 
	public GameObject myPlayer;

	public Text txtScore;
	public Text msgTxt;
	  public GameObject pauseBtn;
	  public GameObject playBtn;
	public GameObject[] menus;
	public string RateUrl;
	public string MoreUrl;
	public GameObject loadingScreen;
	public GameObject gameState;
	bool IsAdON;
	int interCount = 0;
	
	// Use this for initialization
	void Start () {
		
		Advertisement.Initialize ("YOUR_GAME_ID", false);

		IsAdON = false;
		Time.timeScale = 1;
		

		if (PlayerPrefs.GetInt ("Mode") == 1) {
			// The first check runs after 10 seconds and then every 2, so reaching the target can
			// show up to 2 seconds late.
			InvokeRepeating ("CheckLevel", 10f, 2f);
		}

		tScore = 0;
		uScore = 0;
		Score = 0;
		UpdateScore ();
		IsPauseIsPlayBts(true,false);
		loadingScreen.SetActive (false);
		// Each level gets a longer clock and a higher target. Level 4, for example, gives 60
		// seconds to earn 1000 points.
		if (PlayerPrefs.GetInt ("Level1") == 1) {
			timeLeft = 30;
			tScore = 300;
		} 
		else if (PlayerPrefs.GetInt ("Level1") == 2) {
			timeLeft = 40;
			tScore = 500;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 3) {
			timeLeft = 50;
			tScore = 700;
		}

		else if (PlayerPrefs.GetInt ("Level1") == 4) {
			timeLeft = 60;
			tScore = 1000;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 5) {
			timeLeft = 70;
			tScore = 1200;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 6) {
			timeLeft = 80;
			tScore = 1500;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 7) {
			timeLeft = 90;
			tScore = 2000;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 8) {
			timeLeft = 100;
			tScore = 2200;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 9) {
			timeLeft = 120;
			tScore = 2350;
		}
		else if (PlayerPrefs.GetInt ("Level1") == 10) {
			timeLeft = 150;
			tScore = 2500;
		}
		if (PlayerPrefs.GetInt ("Mode", 0) == 1) {
			// Career levels map one to one onto spawn points, so a Level1 of 3 uses playPos[2].
			myPlayer.transform.position = playPos [PlayerPrefs.GetInt ("Level1")-1].transform.position;
		} else if (PlayerPrefs.GetInt ("Mode", 0) == 2) {
			// The integer Random.Range excludes its upper bound, so free mode spawns at one of
			// playPos[0] through playPos[8].
			myPlayer.transform.position = playPos [Random.Range (0, 9)].transform.position;
		}

		// Scene 0 gets no message. Only scene 1 in career mode shows the target text.
		if (Application.loadedLevel > 0) {
			if (Application.loadedLevel == 1 && PlayerPrefs.GetInt ("Mode") == 1) {
				msgTxt.text = "Hit Objects! Earn '" + tScore + "' Points  in '" + timeLeft + "' Seconds.";
			} else
				msgTxt.text = "Hit Objects! Earn Maximum points, No Time Limit! ";
			Destroy (GameObject.Find ("Msg"), 3f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("Mode", 0) == 1) {
			timeLeft -= Time.deltaTime;

			// For a timeLeft of 75.4 this gives minutes 1 and seconds floor(15.4) = 15, shown as
			// 01:15.
			float minutes = Mathf.Floor (timeLeft / 60);
			float seconds = Mathf.Floor (timeLeft - minutes * 60);
			if (timer != null) {
				timer.text = string.Format ("{00:00}:{01:00}", minutes, seconds);
			}

			if (timeLeft < 0) {

				minutes = 0;
				seconds = 0;
				timer.text = string.Format ("{00:00}:{00:00}", minutes, seconds);
				// Update keeps running at timeScale 0 with a deltaTime of 0. So this branch
				// repeats every frame, and only interCount keeps the ad to one showing.
				Time.timeScale = 0;

				LevelLoad (1);
				if (IsAdON == false) {
					IsAdON = true;

				}
			} 
		}
	}

	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady()) {
			yield return null;
		}
		Advertisement.Show ();
	}
	public void AddScore() {
		print ("Add score");
		Score += 5;
		uScore = Score;
		UpdateScore ();
		print ("Score added & updated");
	}
	void UpdateScore() {
		txtScore.text =  string.Empty + Score;
	}
	void CheckLevel () {
		// Advances only in scene 1 and below level 10, so at level 10 reaching the target opens no
		// menu.
		if (uScore >= tScore && Application.loadedLevel == 1 && PlayerPrefs.GetInt ("Level1") < 10) {
			LevelLoad (2);
			Time.timeScale = 0;
		}
	}
	/// <summary>
	/// Shows menus[num] alone and hides the main UI. Menus 1 and 2 trigger the interstitial once
	/// per scene load, because interCount starts at 0 on each new instance.
	/// </summary>
	void LevelLoad( int num)
	{
		menus [num].SetActive (true);
		allUi.SetActive (false);

		if (num == 1 || num == 2) {
			if (interCount == 0) {
				AdsController.instance.showAdmobInter ();
				interCount++;
			}
		}

        // Every other menu is hidden, so only menus[num] stays visible.
        for (int i = 0; i < menus.Length; i++)
        {
            if (i != num)
            {
                menus[i].SetActive(false);
            }

        }
    }
	void LevelUnload(int num)
	{
		
		menus [num].SetActive (false);
		allUi.SetActive (true);
	}
		
	public void NextLevel () {
		// Finishing a level stores the next number in Level1 and raises LevelUnlock to it, so
		// finishing level 3 unlocks 4 on the level select. Replaying an earlier level locks nothing.
		PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1")+1);
		if (PlayerPrefs.GetInt ("Level1") > PlayerPrefs.GetInt ("LevelUnlock"))
			PlayerPrefs.SetInt ("LevelUnlock", PlayerPrefs.GetInt ("Level1"));
		// StartCoroutine runs LoadingScreen up to its first yield at once, so the overlay is up
		// before the reload is requested.
		StartCoroutine ("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void Replay () {
        LevelUnload (1);
		StartCoroutine ("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void ResumeLevel () {
		// The current timeScale decides the direction. At 1 the game is running, so this pauses,
		// shows menu 0 and queues an ad; otherwise it unpauses.
		if (Time.timeScale == 1) {
			if (msgTxt != null) {
				Destroy(GameObject.Find ("Msg"));
			}
			LevelLoad (0);
			StartCoroutine(ShowAdWhenReady());
			Time.timeScale = 0;
			IsPauseIsPlayBts(false,true);
		} else {
			LevelUnload (0);
			Time.timeScale = 1;
			IsPauseIsPlayBts(true,false);
		}	
	}
	public void IsPauseIsPlayBts(bool pause, bool play){
		pauseBtn.SetActive (pause);
		playBtn.SetActive (play);
	}

	public void Home () {
		Application.LoadLevel (0);
	}
	public void Rate () {
		Application.OpenURL (RateUrl);
	}
	public void More () {
		Application.OpenURL (MoreUrl);
	}
	IEnumerator LoadingScreen () {
		gameState.SetActive (false);
		loadingScreen.SetActive (true);

		yield return new WaitForSeconds (10);
		loadingScreen.SetActive (false);
	}
}
