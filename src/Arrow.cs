/*
 * Keeps a pointer glued to the car and turns it smoothly toward the static target. Start picks the
 * first target from Main.mode, and Checkpoints triggers move the target later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arrow : MonoBehaviour {

	/// <summary>
	/// Slerp factor per second. At 60 fps the factor is 5/60 ≈ 0.083, so each frame the arrow
	/// closes about 8% of the angle left.
	/// </summary>
	private float damping = 5f;
	/// <summary>
	/// Shared with Checkpoints, which reassigns it as checkpoints are passed. Update reads it every
	/// frame.
	/// </summary>
	public static GameObject target;
	private GameObject Car;
	public GameObject Strelka;
	private int maxcheckpoint;

	void Start () {

		Car = GameObject.FindWithTag("Car");
		target = this.gameObject;

		// With five dop_checkpoint objects, modes 3 and 4 start at check4.
		maxcheckpoint = GameObject.FindGameObjectsWithTag("dop_checkpoint").Length;
		if(Main.mode == 1 || Main.mode == 2){
			target = GameObject.Find("check0");
		}else if(Main.mode == 3 || Main.mode == 4){
			target = GameObject.Find("check" + (maxcheckpoint-1));
		}

		// Mode 0 removes the arrow; Destroy takes effect after the current frame.
		if(Main.mode == 0){
			Destroy(gameObject);
		}

	}
	void Update () {
		
		// The position is copied first, so the look direction is measured from where the car is
		// now.
		this.gameObject.transform.position = Car.transform.position;
		Quaternion rot = Quaternion.LookRotation (target.transform.position - transform.position);

		//for Arrow
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * damping);
		
	}
}
