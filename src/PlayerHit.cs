using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rams objects tagged "Hitable". OnControllerColliderHit is a CharacterController callback.
/// </summary>
public class PlayerHit : MonoBehaviour {
    public Animation anim;

    public GameObject[] hitObjects;
    // Objects in a ram that has not yet ended; contact with them starts no other ram.
    private HashSet<HitAbleObject> ramming = new HashSet<HitAbleObject>();
    // Use this for initialization
    void Start () {
        // Only objects tagged when the scene starts get HitAbleObject.
        hitObjects = GameObject.FindGameObjectsWithTag("Hitable");


        foreach (GameObject _h in hitObjects)
        {
            if (_h != null)
            {
                _h.AddComponent<HitAbleObject>();
            }
        }

		anim = gameObject.GetComponent<Animation> ();
    }

    // Update is called once per frame
    void Update () {
		// Pins the local height to 0 every frame.
		if (transform.localPosition.y != 0) {
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, transform.localPosition.z);
		}
    }

    /// <summary>
    /// Unity runs this message as a coroutine. It fires on every frame of contact, and only the
    /// first run of a ram adds score.
    /// </summary>
    private IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {

        HitAbleObject hitAbleObj = hit.collider.gameObject.GetComponent<HitAbleObject>();
        if (hit.collider.gameObject.tag == "Hitable"  && hit != null && ramming.Add(hitAbleObj))
        {
			anim.Play ("ramAttack");
			yield return new WaitForSeconds(.2f);
         hitAbleObj.isHit = true;
            yield return new WaitForSeconds(.2f);
            

            anim.Play("run");
			// GameManager is looked up by object name. AddScore adds 5 per hit.
			GameObject.Find ("GameManager").SendMessage ("AddScore");

			// Scene object names choose the sound key, and any unlisted or renamed object falls
			// through to "smash".
			if( hit.collider.gameObject.name == "Mill" ||
				hit.collider.gameObject.name == "container_1" ||
				hit.collider.gameObject.name == "container_2" ||
				hit.collider.gameObject.name == "container_3" ||
				hit.collider.gameObject.name == "container_4" ||
				hit.collider.gameObject.name == "Oil Tank" ){
				GameObject.Find ("AudioManager").SendMessage ("Play", "Mill");
			} else if( hit.collider.gameObject.name == "light_2") {
				GameObject.Find ("AudioManager").SendMessage ("Play", "Container");
			} else if (hit.collider.gameObject.name == "Barrel-1" ||
						hit.collider.gameObject.name == "Barrel-2" ||
						hit.collider.gameObject.name == "Barrel-3" ||
						hit.collider.gameObject.name == "Barrel-4" ||
						hit.collider.gameObject.name == "mixingbarrel01_prp") {
				GameObject.Find ("AudioManager").SendMessage ("Play", "Barrel");
			} else {
				GameObject.Find ("AudioManager").SendMessage ("Play", "smash");
			}
			ramming.Remove(hitAbleObj);
		
        }

    }
}
