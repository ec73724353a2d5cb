/*
 * Schedules random rain showers at startup and turns the RainHard emitter on around the car from
 * each scheduled second.
 */
using UnityEngine;

public class Weather : MonoBehaviour {

	GameObject 	RainObj;

	int 		AmountRain = -1;
	float[]		StartRain;
	float[]		DurationRain;

	float		timer, timerDuration;

	int			RainId = -1;

	void Start () {
		RainObj = GameObject.Find ("RainHard");
		RainObj.GetComponent<EllipsoidParticleEmitter> ().emit = false;

		// Makes up to five draws of 0..9, and a draw of 0 stops further draws, so there are 0 to 9
		// showers.
		for (int i = 0; i < 5; i++) {
			if (AmountRain != 0) {
				AmountRain = Random.Range(0, 10);
			}
		}


		StartRain = new float[AmountRain];
		DurationRain = new float[AmountRain];
		for (int i = 0; i < AmountRain; i++) {
			StartRain[i] = Random.Range (0, 400);
			DurationRain[i] = Random.Range (15, 200);
		}
	}
	
	void Update () {
		if (RainId == -1) {
			timer += Time.deltaTime;
			// Start times are whole numbers, so the rounded timer can match one exactly. After a
			// shower, timer++ moves past that start so it does not fire again.
			if(System.Array.IndexOf(StartRain, Mathf.Round(timer))>-1)
			{
				RainId = System.Array.IndexOf(StartRain, Mathf.Round(timer));
			}
		}
		else{
			RainObj.transform.position = Main.Car.transform.position;
			RainObj.GetComponent<EllipsoidParticleEmitter> ().emit = true;
			timerDuration += Time.deltaTime;
			if(DurationRain[RainId] == Mathf.Round(timerDuration))
			{
				timer++;
				timerDuration = 0;
				RainId = -1;
				RainObj.GetComponent<EllipsoidParticleEmitter> ().emit = false;
			}
		}
	}
}
