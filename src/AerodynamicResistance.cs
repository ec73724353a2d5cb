/*
 * Applies quadratic air drag each physics step, using air density from the CarDynamics on the same
 * object and pushing against the velocity direction.
 */
using UnityEngine;

public class AerodynamicResistance : MonoBehaviour {
	
	public float Cx = 0.3f;
	public float Area = 1.858f;
	public float dragForce;
	private Rigidbody body;
	private CarDynamics cardynamics;

	void Start () {
		body = GetComponent<Rigidbody>();
		cardynamics = GetComponent<CarDynamics> ();
	}
	
	void FixedUpdate () {
		// Below this tiny speed the drag is set to zero, so the force added is zero.
		if (body.velocity.sqrMagnitude > 1e-3f) {
			dragForce = 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude;
		} else {
			dragForce = 0.0f;
		}
		body.AddForce(-dragForce*body.velocity.normalized);
	}
}
