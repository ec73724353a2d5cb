/*
 * Turns UI button presses into static input flags and axis values for other code, and shows the
 * on-screen control set chosen by the saved "control" preference. Press handlers set the flags and
 * axis inputs; release handlers clear the flags. Update eases steerInput from the a/d flags when
 * AxisCarController.cotrol is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control : MonoBehaviour {


	public GameObject[] ControlsObjects;
	
	/// <summary>
	/// ControlScriptWS and ControlScriptAD go true on any press on their axis and false on any
	/// release.
	/// </summary>
	public static bool 	ControlScriptWS, 
						ControlScriptAD, 
						w, 	s, 	a, 	d, 
						space;
	public static float brakeInput;
	public static float throttleInput = 0;
	public static float steerInput;
	public static float handbrakeInput;
	
	/// <summary>
	/// Actions are matched by exact string; an unmatched one still sets ControlScriptWS.
	/// </summary>
	public void  MoveWS(string action)
	{
		ControlScriptWS = true;
		
		switch(action){

		case "W":
			w=true;
			throttleInput = 1f;
			break;
		case "S":
			s=true;
			brakeInput = 1f;
			break;
		case "space":
			space = true;
			handbrakeInput = 1f;
			break;

		}
		
	}
	
	public void  MoveAD(string action)
	{
		ControlScriptAD = true;
		
		switch(action){
			
		case "A":
			a=true;
			break;
		case "D":
			d=true;
			break;
			
		}
		
	}
	
	
	
	public void  MoveUnsetWS(string action)
	{
		ControlScriptWS = false;
		
		
		
		switch(action){
			
		case "W":
			w=false;
			break;
		case "S":
			s=false;
			break;
		case "space":
			space = false;
			break;
			
		}
		
	}
	
	public void  MoveUnsetAD(string action)
	{
		ControlScriptAD = false;
		
		switch(action){
			
		case "A":
			a=false;
			break;
		case "D":
			d=false;
			break;
			
		}
		
	}



	/// <summary>
	/// Both sets are hidden first so at most one ends up shown, and value 2 shows none. A
	/// preference never saved reads as 0. ControlsObjects needs at least two entries.
	/// </summary>
	void Awake(){

		ControlsObjects[0].SetActive(false);
		ControlsObjects[1].SetActive(false);


	switch(PlayerPrefs.GetInt("control")){

			case 0:
				ControlsObjects[0].SetActive(true);
				AxisCarController.cotrol = 0;
				break;
			case 1:
				ControlsObjects[1].SetActive(true);
				AxisCarController.cotrol = 1;
				break;
			case 2:
			AxisCarController.cotrol = 2;
				break;
		

		}



	}

	public void ChangeControl () {
	// Cycles 0→1→2→0. Value 3 wraps to 0 before saving, so the stored preference stays within
	// 0..2.
	AxisCarController.cotrol ++;


		if(AxisCarController.cotrol == 2){
			FastMessage.Show(Lang.mess["manageaccel"]+"");
		}

		if(AxisCarController.cotrol >= 3){
			AxisCarController.cotrol = 0;
		}
		PlayerPrefs.SetInt("control", AxisCarController.cotrol);

	

		ControlsObjects[0].SetActive(false);
		ControlsObjects[1].SetActive(false);

		switch(AxisCarController.cotrol){

			case 0:

				ControlsObjects[AxisCarController.cotrol].SetActive(true);
				break;
			case 1:
				
				ControlsObjects[AxisCarController.cotrol].SetActive(true);
				break;
			case 2:

				break;
		}

		


	}



	
	void Start () {
	


	}
	

	/// <summary>
	/// The blend factor is deltaTime*2: at 60 fps, holding D from 0 gives steerInput ≈ 0.033 after
	/// one frame. With both keys held, a pulls toward -1 and then d toward 1 in the same frame.
	/// </summary>
	void Update () {

	
		if(AxisCarController.cotrol == 0){

		
				if(a || d){
					if(a){steerInput = Mathf.Lerp(steerInput, -1f, Time.deltaTime*2f);}
					if(d){steerInput = Mathf.Lerp(steerInput, 1f, Time.deltaTime*2f);}
				
				
				}else{
					steerInput = Mathf.Lerp(steerInput, 0f, Time.deltaTime*2f);
				}
			
		}


		
	}
}
