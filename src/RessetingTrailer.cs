/*
 * Fails the round when the trailer's roll stays between 145 and 225 degrees for two seconds; the
 * static endround flag stops further checks.
 */
using UnityEngine;

public class RessetingTrailer : MonoBehaviour {

	float timer;

 public static bool endround =  false;

	void Start () {
	
	}

	void Update () {
		if (!endround) {
			Vector3 TrailerRot = transform.localEulerAngles;
			if (TrailerRot.z < 225 && TrailerRot.z > 145) {
				timer += Time.deltaTime;
				if (timer >= 2) {
					timer = 0;
					endround = true;
					GameObject.Find ("MAIN(~)").GetComponent<Main> ().FailRoud ("TrailerRotation");
				}
			} else {
				timer = 0;
			}
		}
	}
}
