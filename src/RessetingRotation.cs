/*
 * Shows a reset button while the car's roll is between 60 and 300 degrees; pressing it puts the
 * car back at the last saved checkpoint pose.
 */
using UnityEngine;

public class RessetingRotation : MonoBehaviour {

	public GameObject ButtonForResseting;
	GameObject Car;

	void Start () {
		Car = GameObject.FindWithTag ("Car");
	}

	bool one;

	public void Resetting()
	{
		// If the saved position is still the start marker ("start-up" below mode 3, "start-down"
		// otherwise), the round timer flag is cleared.
		if (Main.LastSavePos == GameObject.Find (Main.mode < 3 ? "start-up" : "start-down").transform.position) {
			Main.startTimeRound = false;
		}

		Vector3 CarRot = Car.transform.localEulerAngles;
		// An upright car, with roll near 0 or 360, is not moved.
		if (CarRot.z < 300 && CarRot.z > 60) {

				Car.GetComponent<Rigidbody>().velocity = Vector3.zero;

				Car.transform.position = Main.LastSavePos;
				Car.transform.localEulerAngles = Main.LastSaveRot;

				// Modes 1 and 3 also reconnect the trailer.
				if ((Main.mode == 1) || (Main.mode == 3)) {
					GameObject.Find ("MAIN(~)").GetComponent<Main>().ConnectTrailer ();
				}
		}
	}

	void Update () {
		Vector3 CarRot = Car.transform.localEulerAngles;
		if (CarRot.z < 300 && CarRot.z > 60) {
			one = true;
			ButtonForResseting.SetActive (true);
		}
		else if(one)
		{
			one = false;
			ButtonForResseting.SetActive (false);
		}

	}
}
