/*
 * Places the spray particle objects under each wheel's lowest point and switches their emission,
 * gated by the engine rpm from the car's Drivetrain. Update refreshes the static RpmStepLimit and
 * GryazPower every frame. The static EnableEmission, called from Gryaz, finds the GroundWheel
 * instance on the object named "Sprays" to reach the spray fields. While rpm is under 700, any
 * call turns all six sprays off, whatever wheel or flag it asks for.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundWheel : MonoBehaviour {

	public GameObject SprayFL, SprayFR, SprayRL, SprayRR,SprayRL2, SprayRR2, SmokeFL, SmokeFR, SmokeRL, SmokeRR, SmokeRL2, SmokeRR2;
	/// <summary>
	/// These are static so the static method and other scripts can share them. Update skips any
	/// that are still null, so a four-wheel car can leave RL2 and RR2 empty.
	/// </summary>
	public static GameObject WheelFL = null, WheelFR, WheelRL, WheelRR,WheelRL2, WheelRR2;
	private GameObject Car;
	private Drivetrain drivetrain;

	/// <summary>
	/// new_GryazPower is a target in percent; GryazPower is the smoothed value after dividing by
	/// 100.
	/// </summary>
	public static	float GryazPower, new_GryazPower;
	public static bool RpmStepLimit;

	private bool pressed;

	void Start () {
		Car = GameObject.FindWithTag("Car");
		drivetrain = Car.GetComponent<Drivetrain>();

	}

	/// <summary>
	/// Every call looks up "Sprays" by name, so an active object with that name and this component
	/// must exist. It sees RpmStepLimit as set by the latest Update. When the flag is set, an
	/// unknown wheel string does nothing.
	/// </summary>
	public static void EnableEmission (string wheel, bool enable) {

		if(RpmStepLimit == true){

		switch(wheel){

			case "FL":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFL.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFL.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
			case "FR":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFR.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFR.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
			case "RL":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
			case "RR":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
			case "RL2":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL2.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL2.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
			case "RR2":
				if(enable == true){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR2.GetComponent<ParticleSystem>().enableEmission = true;}
				if(enable == false){GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR2.GetComponent<ParticleSystem>().enableEmission = false;}
				break;
				
			}

		}else{
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFL.GetComponent<ParticleSystem>().enableEmission = false;
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayFR.GetComponent<ParticleSystem>().enableEmission = false;
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL.GetComponent<ParticleSystem>().enableEmission = false;
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR.GetComponent<ParticleSystem>().enableEmission = false;
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRL2.GetComponent<ParticleSystem>().enableEmission = false;
			GameObject.Find("Sprays").GetComponent<GroundWheel>().SprayRR2.GetComponent<ParticleSystem>().enableEmission = false;

		}
	}



	void Update () {

		// 700 rpm is the threshold below which every spray is forced off.
		if(drivetrain.rpm >= 700f){RpmStepLimit = true;}else{RpmStepLimit = false;}

		// From 700 to 2999 rpm the target is 5; from 3000 up it is 0. Below 700 no branch matches,
		// so the previous target is kept.
		if(drivetrain.rpm >= 700 && drivetrain.rpm < 2000){new_GryazPower = 5;}
		else if(drivetrain.rpm >= 2000 && drivetrain.rpm < 3000){new_GryazPower = 5;}
		else if(drivetrain.rpm >= 3000 && drivetrain.rpm < 4000){new_GryazPower = 0;}
		else if(drivetrain.rpm >= 4000){new_GryazPower = 0;}

		// At 60 fps the factor is about 0.167, so from 0 toward 5/100 = 0.05 the first frame gives
		// ≈ 0.0083. Mathf.Lerp clamps the factor at 1, so a frame longer than 0.1 s jumps straight
		// to the target.
		GryazPower = Mathf.Lerp(GryazPower, new_GryazPower/100, Time.deltaTime * 10f);

		if(WheelFL){
			// Wheel center minus its Wheel.radius in world y. This assumes the wheel is upright
			// and ignores any tilt.
			SprayFL.transform.position = new Vector3(WheelFL.transform.position.x, WheelFL.transform.position.y - WheelFL.GetComponent<Wheel>().radius, WheelFL.transform.position.z);
			// Only FL's renderer sets _Cutoff. Because it writes sharedMaterial, every other
			// renderer using that same material gets the value too.
			SprayFL.gameObject.GetComponent<Renderer>().sharedMaterial.SetFloat("_Cutoff", GryazPower);
		}
		if(WheelFR){
			SprayFR.transform.position = new Vector3(WheelFR.transform.position.x, WheelFR.transform.position.y - WheelFR.GetComponent<Wheel>().radius, WheelFR.transform.position.z);
		}
		if(WheelRL){
			SprayRL.transform.position = new Vector3(WheelRL.transform.position.x, WheelRL.transform.position.y - WheelRL.GetComponent<Wheel>().radius, WheelRL.transform.position.z);
		}
		if(WheelRR){
			SprayRR.transform.position = new Vector3(WheelRR.transform.position.x, WheelRR.transform.position.y - WheelRR.GetComponent<Wheel>().radius, WheelRR.transform.position.z);
		}

		if(WheelRL2){
			SprayRL2.transform.position = new Vector3(WheelRL2.transform.position.x, WheelRL2.transform.position.y - WheelRL2.GetComponent<Wheel>().radius, WheelRL2.transform.position.z);
		}
		if(WheelRR2){
			SprayRR2.transform.position = new Vector3(WheelRR2.transform.position.x, WheelRR2.transform.position.y - WheelRR2.GetComponent<Wheel>().radius, WheelRR2.transform.position.z);
		}
	}
}
