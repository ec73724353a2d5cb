/*
 * Shows a one-line text that fades in and then out, driven by static flags so any code can call
 * Show. Show stores the text and sets start and reset. The next Update zeroes the fade state and
 * then steps the alpha every 0.05 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastMessage : MonoBehaviour {

	public Text FastMessageText;

	public static string message;
	public static bool start, alpha1 = true, plus, reset;
	float transperent, time, time2;

	void Start () {

	}
	void Update () {

		if(reset){
			reset = false;

			time = 0;
			transperent = 0;
			alpha1 = true;
		}
	
		if(start){

			FastMessageText.text = message;
			FastMessageText.gameObject.SetActive(true);

			if(alpha1){
				time += Time.deltaTime;
				// Alpha rises 10 per step until it reaches 250 (25 steps), then falls back to 0
				// over another 25. The whole fade takes at least 2.5 s.
				if(time >= 0.05f){time = 0;	transperent += 10;}
				if(transperent >= 245){alpha1=false;}
			}else{
				time += Time.deltaTime;
				if(time >= 0.05f){time = 0;	transperent -= 10; if(transperent <= 5){start = false; FastMessageText.gameObject.SetActive(false);}}

			}
		

			
			// transperent stays within 0–250, so the byte cast keeps its value.
			FastMessageText.color = new Color32(255,255,255, (byte)transperent);



		}
	}
	public static void Show (string message) {

		start = true;
		
		FastMessage.message = message;

		reset =true;

	}
}
