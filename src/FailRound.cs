using UnityEngine;

public class FailRound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider coll) {
		// Any trigger hit by the car's "Collider" fails the round.
		if(coll.name == "Collider"){
			
			GameObject.Find("MAIN(~)").GetComponent<Main>().FailRoud("CarDown");
			
		}
	}
}
