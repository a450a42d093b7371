using UnityEngine;

public class DinoSoundController : MonoBehaviour {

    [SerializeField]
    AudioSource dinoSound;

    // Use this for initialization
    void Start () {

        // First play after 2 seconds, then every 5 seconds.
        InvokeRepeating("PlayDinoSound", 2.0f, 5.0f);
     }
	
	// Update is called once per frame
	void Update () {
	
	}

    void PlayDinoSound()
    {
        dinoSound.Play();
    }

}
