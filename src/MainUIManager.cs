/*
 * Drives the main-menu scene by switching entries of menues: 0 is the main screen, 1 the career or
 * free mode choice, 2 settings and 3 level selection. Choices reach the gameplay scene only
 * through PlayerPrefs. Mode is 1 for career and 2 for free play, and each level button stores its
 * number in Level1 before scene 1 loads. The Sound preference, on by default, is applied to
 * AudioListener.volume at Start and by the two sound buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class MainUIManager : MonoBehaviour {
	public GameObject[] menues;
	[SerializeField]
	private string moreGames;
	[SerializeField]
	private string rateGame;
	public GameObject soundOFF;
	public GameObject soundON;
	public GameObject loadingScreen;

    // Use this for initialization
    void Start () {
		Advertisement.Initialize ("YOUR_GAME_ID", false);
		loadingScreen.SetActive (false);
		// Sound state is applied only when both toggle objects are assigned.
		if (soundON != null && soundOFF != null) {

			if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
				AudioListener.volume = 1;
				soundON.SetActive (true);
				soundOFF.SetActive (false);
				print ("Sound ON");
			} else {
				AudioListener.volume = 0;
				soundON.SetActive (false);
				soundOFF.SetActive (true);
				print ("Sound oFF");
			}
		}
    }

    // Update is called once per frame
    void Update () {
		
	}
	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady()) {
			yield return null;
		}
		Advertisement.Show ();
	}
	public void SoundON () {
		soundON.SetActive (true);
		soundOFF.SetActive (false);
		PlayerPrefs.SetInt ("Sound", 1);
		AudioListener.volume = 1;
	}
	public void SoundOFF () {
		soundON.SetActive (false);
		soundOFF.SetActive (true);
		PlayerPrefs.SetInt ("Sound", 0);
		AudioListener.volume = 0;
	}

	/// <summary>
	/// LoadLevel and UnLoadLevel each toggle a single menu, so each navigation method must hide the
	/// screen it leaves.
	/// </summary>
	void LoadLevel( int num)
	{
		menues [num].SetActive (true);
	}
	void UnLoadLevel(int num)
	{
		menues [num].SetActive (false);
	}

	public void Play() {
		
		UnLoadLevel (0);
		LoadLevel (1);
		AdsController.instance.showAdmobInter ();
	}


	public void Setting() {
		UnLoadLevel (0);
		LoadLevel (2);
		AdsController.instance.showAdmobInter ();
	}

	public void MoreGames () {
		Application.OpenURL (moreGames);
	}
	public void RateGame () {
		Application.OpenURL (rateGame);
	}

	public void Back() {
		UnLoadLevel (1);
		LoadLevel (0);
	}

	/// <summary>
	/// Career mode goes on to level selection, and the level buttons load the scene.
	/// </summary>
	public void CarrerMode () {
		PlayerPrefs.SetInt("Mode",1);
		LoadLevel (3);
		UnLoadLevel (1);

	}
	public void BackToModeSeletionFromLevelSelection () {
		LoadLevel (1);
		UnLoadLevel (3);

	}

	/// <summary>
	/// Free mode skips level selection, so Level1 keeps whatever value was last stored.
	/// </summary>
	public void FreeMode(){
		PlayerPrefs.SetInt("Mode",2);
		StartCoroutine("LoadingScreen");
		StartCoroutine(ShowAdWhenReady());
		Application.LoadLevel (1);
	}
	public void Home(){
		UnLoadLevel (2);
		LoadLevel (0);
	StartCoroutine(ShowAdWhenReady());
}
	
	#region Levels
	/// <summary>
	/// The ten level buttons differ only in the number written to Level1, which GameManager reads
	/// to set the time limit, target and spawn point.
	/// </summary>
	public void LevelOne(){
		PlayerPrefs.SetInt("Level1", 1);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);

	}
	public void LevelTwo(){
		PlayerPrefs.SetInt("Level1", 2);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		 Application.LoadLevel (1);
	}

	public void LevelThree(){
		PlayerPrefs.SetInt("Level1", 3);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelFour(){
		PlayerPrefs.SetInt("Level1", 4);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}

	public void LevelFive(){
		PlayerPrefs.SetInt("Level1", 5);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelSix(){
		PlayerPrefs.SetInt("Level1", 6);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelSeven(){
		PlayerPrefs.SetInt("Level1", 7);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelEight(){
		PlayerPrefs.SetInt("Level1", 8);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelNine(){
		PlayerPrefs.SetInt("Level1", 9);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	public void LevelTen(){
		PlayerPrefs.SetInt("Level1", 10);
		UnLoadLevel (3);
		StartCoroutine("LoadingScreen");
		Application.LoadLevel (1);
	}
	#endregion 
	/// <summary>
	/// Hides the mode menu behind the loading overlay, then restores both after 10 seconds of
	/// scaled time.
	/// </summary>
	IEnumerator LoadingScreen() {
		menues [1].SetActive (false);
		loadingScreen.SetActive (true);
		yield return new WaitForSeconds (10);
		loadingScreen.SetActive (false);
		menues [1].SetActive (true);
	}
}
