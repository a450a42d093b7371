using UnityEngine;

public class LevelLockedController : MonoBehaviour {
    [SerializeField]
    private GameObject[] Locks;

    // Use this for initialization
    void Start () {
        UnlockLevels();
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void UnlockLevels()
    {
        // A LevelUnlock of n hides the first n-1 locks. For example, 4 opens locks 0-2.
        for (int i = 0; i < PlayerPrefs.GetInt("LevelUnlock") - 1 ; i++)
        {
            Locks[i].SetActive(false);
        }
    }

}
