using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While isHit is set, the object rises 20 units per second in world space. About 5 seconds later
/// it snaps back to its start pose.
/// </summary>
public class HitAbleObject : MonoBehaviour {
	public bool isHit;
	Vector3 posInitial;
	Quaternion rotInitial;
	bool resetting;
	// Use this for initialization
	void Start () {
		posInitial = transform.position;
		rotInitial = transform.rotation;
	}

	// Update is called once per frame
	void Update () {
		if (isHit == true) {
			transform.Translate (Vector3.up *Time.deltaTime * 20, Space.World);

			// One Reset a hit: it restores the pose and clears the flag.
			if (!resetting) {
				resetting = true;
				StartCoroutine (Reset ());
			}
		}
	}

	IEnumerator Reset()
	{
		yield return new WaitForSeconds (5f);
		transform.position = posInitial;
		transform.rotation = rotInitial;
		isHit = false;
		resetting = false;
	}
}
