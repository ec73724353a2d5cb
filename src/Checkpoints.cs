/*
 * Trigger on each checkpoint object. When the car's collider passes the checkpoint Arrow.target
 * points at, it moves the target along the checkN chain; the finish ends the round only once it is
 * the target, and start sets the round-timer flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkpoints : MonoBehaviour {
	private GameObject NextCheckpoint;


	void Start(){
		
	}

	void Update(){
		
	}

	void OnTriggerEnter (Collider coll) {

		if(coll.name == "Collider"){


		// Matching positions means only the checkpoint currently targeted advances the chain;
		// passing any other one does nothing.
		if(Arrow.target.transform.position == this.gameObject.transform.position && this.gameObject.transform.name != "finish"){


				if(Main.mode == 1 || Main.mode == 2){ 
					// "check3" gives Substring(5) = "3", so the next target is check4 in modes 1/2
					// and check2 in 3/4.
					NextCheckpoint = GameObject.Find("check" + (int.Parse(this.gameObject.name.Substring(5))+1));
				}else if(Main.mode == 3 || Main.mode == 4){
					NextCheckpoint = GameObject.Find("check" + (int.Parse(this.gameObject.name.Substring(5))-1));
				}

			// Find yields null past the chain's end, so the target falls through to finish.
			if(NextCheckpoint){

				Arrow.target = NextCheckpoint;
			}else{
				Arrow.target = GameObject.Find("finish");
			}
		}else if(this.gameObject.transform.name == "finish"){
			if(Arrow.target.gameObject.name == "finish"){
				
				GameObject.Find("MAIN(~)").GetComponent<Main>().EndRound();

			}else{

					AndroidMessage.Create(Lang.mess["attention"] + "!", Lang.mess["notallcheckpoints"] + "!");

			}
				
			
		}else if(this.gameObject.transform.name == "start"){
			Main.startTimeRound = true;

		}
	}
	}
}
