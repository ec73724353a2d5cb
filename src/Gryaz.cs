/*
 * Trigger volume for the car's collider. While the car is inside, it measures each wheel's height
 * above this object's origin, toggles that wheel's spray through GroundWheel.EnableEmission, and
 * lowers the Drivetrain rpm settings as the average height drops. On exit it restores Main's
 * stored rpm values and turns all sprays off; in_gryaz carries the inside state from the triggers
 * to Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gryaz : MonoBehaviour {

	private GameObject Car;
	private bool in_gryaz;

	private float value;
	/// <summary>
	/// On a four-wheel car valueRL2 and valueRR2 stay 0, so they add nothing to the sum below.
	/// </summary>
	private float valueFL, valueFR, valueRL, valueRR, valueRL2, valueRR2;
	private int count_wheel;

	bool fab;

	

	void Start () {


	}
	void Update () {

		if(in_gryaz){


			
			valueFL = Main.WheelFL.gameObject.transform.position.y - this.gameObject.transform.position.y;
			valueFR = Main.WheelFR.gameObject.transform.position.y - this.gameObject.transform.position.y;
			valueRL = Main.WheelRL.gameObject.transform.position.y - this.gameObject.transform.position.y;
			valueRR = Main.WheelRR.gameObject.transform.position.y - this.gameObject.transform.position.y;
			// count_wheel is reset every frame before the optional +2, so it is always 4 or 6 and
			// never 0 in the division.
			count_wheel = 4;
			if(Main.WheelRL2){
				valueRL2 = Main.WheelRL2.gameObject.transform.position.y - this.gameObject.transform.position.y;
				valueRR2 = Main.WheelRR2.gameObject.transform.position.y - this.gameObject.transform.position.y;
				count_wheel += 2;
			}


			// Example: wheels at 0.3, 0.3, 0.5 and 0.5 give 1.6 / 4 = 0.4, which falls in the
			// first band (800/400).
			value = (valueFL + valueFR + valueRL + valueRR + valueRL2 + valueRR2) / count_wheel;


			// Each wheel sprays while it is at most 0.6 above the origin.
			if(valueFL <= 0.6f){GroundWheel.EnableEmission("FL", true);}else{GroundWheel.EnableEmission("FL", false);}
			if(valueFR <= 0.6f){GroundWheel.EnableEmission("FR", true);}else{GroundWheel.EnableEmission("FR", false);}
			if(valueRL <= 0.6f){GroundWheel.EnableEmission("RL", true);}else{GroundWheel.EnableEmission("RL", false);}
			if(valueRR <= 0.6f){GroundWheel.EnableEmission("RR", true);}else{GroundWheel.EnableEmission("RR", false);}
			if(valueRL2 <= 0.6f){GroundWheel.EnableEmission("RL2", true);}else{GroundWheel.EnableEmission("RL2", false);}
			if(valueRR2 <= 0.6f){GroundWheel.EnableEmission("RR2", true);}else{GroundWheel.EnableEmission("RR2", false);}




			// Bands: (0, 0.44] gives 800/400, [-0.21, 0.001) gives 700/300, (-0.7, -0.21) gives
			// 500/200, and ≤ -0.7 gives 400/200. A value exactly 0 lands in the second band. Above
			// 0.44 nothing is assigned, so the previous settings stay.
			if(value <= 0.44f && value > 0){
				Main.Car.GetComponent<Drivetrain>().maxPowerRPM = 800;
				Main.Car.GetComponent<Drivetrain>().maxTorqueRPM = 400;
			}else if(value >= -0.21f && value < 0.001f){
				Main.Car.GetComponent<Drivetrain>().maxPowerRPM = 700;
				Main.Car.GetComponent<Drivetrain>().maxTorqueRPM = 300;
			}else if(value > -0.7f && value < -0.21f){
				Main.Car.GetComponent<Drivetrain>().maxPowerRPM = 500;
				Main.Car.GetComponent<Drivetrain>().maxTorqueRPM = 200;
			}else if(value <= -0.7f){
				Main.Car.GetComponent<Drivetrain>().maxPowerRPM = 400;
				Main.Car.GetComponent<Drivetrain>().maxTorqueRPM = 200;
			}




		}
	}

	void OnTriggerEnter (Collider coll) {
		if(coll.name == "Collider"){

			in_gryaz = true;

		}
	}
	void OnTriggerExit (Collider coll) {
		if(coll.name == "Collider"){
			in_gryaz = false;

			
			// Puts back the values stored in Main.
			Main.Car.GetComponent<Drivetrain>().maxPowerRPM = Main.maxPowerRPM;
			Main.Car.GetComponent<Drivetrain>().maxTorqueRPM = Main.maxTorqueRPM;



			GroundWheel.EnableEmission("FL", false);
			GroundWheel.EnableEmission("FR", false);
			GroundWheel.EnableEmission("RL", false);
			GroundWheel.EnableEmission("RR", false);
			GroundWheel.EnableEmission("RL2", false);
			GroundWheel.EnableEmission("RR2", false);

		}
	}
}
