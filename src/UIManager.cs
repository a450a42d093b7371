/*
 * Cycles a saved camera choice through four values on each CameraSetup call.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

     /// <summary>
     /// Reads CameraValue with a default of 1, so the first call with nothing stored writes 2. A
     /// value of 4 wraps to 1, and any value outside 1 to 4 is left unchanged.
     /// </summary>
     public void CameraSetup()
    {
        if (PlayerPrefs.GetInt("CameraValue", 1) == 1)
        {
            PlayerPrefs.SetInt("CameraValue",2); 
        }
        else if (PlayerPrefs.GetInt("CameraValue", 1) == 2)
        {
            PlayerPrefs.SetInt("CameraValue", 3);
        }
        else if (PlayerPrefs.GetInt("CameraValue", 1) == 3)
        {
            PlayerPrefs.SetInt("CameraValue", 4);
        }
        else if (PlayerPrefs.GetInt("CameraValue", 1) == 4)
        {
            PlayerPrefs.SetInt("CameraValue", 1);
        }
    }
}
