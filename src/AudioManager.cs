/*
 * Plays clips by name through this object's AudioSource, matching audioName and using the clip at
 * the same index in audioClip; from one second after Start, it plays "Dino" every five seconds.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public string[] audioName;
    public AudioClip[] audioClip;
    public bool clipFound;

    // Use this for initialization
    void Start()
    {
        Invoke("DinoSound", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void DinoSound()
    {
        Play("Dino");
        Invoke("DinoSound", 5);
    }

    public void Play(string clipName)
    {
        for (int i = 0; i < audioName.Length; i++)
        {
            if (clipName == audioName[i])
            {
                gameObject.GetComponent<AudioSource>().clip = audioClip[i];
                gameObject.GetComponent<AudioSource>().Play();
                clipFound = true;
                break;
            }
            // Set on each miss, so an empty audioName leaves clipFound unchanged.
            clipFound = false;
        }
    }
}
