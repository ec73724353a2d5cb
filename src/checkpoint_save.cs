/*
 * When the car's collider enters this trigger, records a respawn pose 3 units above the checkpoint
 * with the car's pitch and heading and zero roll.
 */
using UnityEngine;

public class checkpoint_save : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.name == "Collider") {
			Main.LastSavePos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3, gameObject.transform.position.z);
			Main.LastSaveRot = new Vector3(GameObject.FindWithTag("Car").transform.localEulerAngles.x, GameObject.FindWithTag("Car").transform.localEulerAngles.y, 0);
		}
	}
}
