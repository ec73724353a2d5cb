// Stand-in for the vehicle-physics package the game was written against: its components as plain
// state. Physics itself is not rebuilt: rpm, speed and positions are what the host sets.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public float airDensity = 1.2041f;
}

public class Wheel : MonoBehaviour {
	public float radius = 0.4f;
}

public class Drivetrain : MonoBehaviour {
	public enum Transmissions { RWD, FWD, AWD }

	public Transmissions transmission = Transmissions.AWD;
	public float rpm, velo;
	/// <summary>Reverse, neutral, then the forward gears.</summary>
	public float[] gearRatios = { -4f, 0f, 4f, 2.5f, 1.6f, 1f };
	public int gear = 2;
	public bool automatic = true;
	public float maxPower = 120, maxTorque = 220, maxPowerRPM = 5000, maxTorqueRPM = 3000;

	public void SetTransmission (Transmissions transmission) {
		this.transmission = transmission;
	}
}

public class Axle {
	public Wheel leftWheel, rightWheel;
}

public class Axles : MonoBehaviour {
	public Axle frontAxle = new Axle (), rearAxle = new Axle ();
	public Axle[] otherAxles = { new Axle () };
	public Wheel[] allWheels = new Wheel[0];

	/// <summary>Gathers the wheels set into the axles.</summary>
	public void SetWheels () {
		System.Collections.Generic.List<Wheel> wheels = new System.Collections.Generic.List<Wheel> ();
		System.Collections.Generic.List<Axle> axles = new System.Collections.Generic.List<Axle> (otherAxles);
		axles.InsertRange (0, new[] { frontAxle, rearAxle });
		foreach (Axle axle in axles) {
			if (axle.leftWheel) { wheels.Add (axle.leftWheel); }
			if (axle.rightWheel) { wheels.Add (axle.rightWheel); }
		}
		allWheels = wheels.ToArray ();
	}
}

/// <summary>Takes the driver's inputs each frame: Control's buttons (and Main's handbrake that
/// stays on) in layouts 0 and 1, the accelerometer's tilt in layout 2.</summary>
public class AxisCarController : MonoBehaviour {
	public static int cotrol;
	public float throttle, brake, handbrake, steering;

	void Update () {
		if (cotrol == 2) {
			steering = Input.acceleration.x;
			return;
		}
		throttle = Control.w ? Control.throttleInput : 0;
		brake = Control.s ? Control.brakeInput : 0;
		handbrake = Control.space ? Control.handbrakeInput : Main.handbrake ? 1 : 0;
		steering = Control.steerInput;
	}
}

public class Arcader : MonoBehaviour {
}

public class CarCameras : MonoBehaviour {
	public Transform target;
}

public class CarCamerasController : MonoBehaviour {
	public static int i;
	public GameObject[] cameras = new GameObject[0];

	/// <summary>Moves to the next camera, wrapping after the last.</summary>
	public void SetCam () {
		i = (i + 1) % cameras.Length;
		for (int c = 0; c < cameras.Length; c++) {
			cameras[c].SetActive (c == i);
		}
	}
}
