/*
 * Runs the invite-code flow against a server through WWW requests that are polled in Update. Start
 * reads the Android device ID, and if no "MyCode" preference exists it requests the player's code;
 * Update then shows the button and that code. SendFriendCode submits a friend's code, and Update
 * maps the reply to a message. Both results are read only while GooglePing.time is above 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteFriends : MonoBehaviour {

	private string url_server = "http://servers.game-server.example/index.php/Offroad3";

	public Button InviteButton;
	public Text MyCodeText, FriendCodeText;
	public GameObject InviteWindow;
	private WWW www_mycode, www_friendcode;
	private Ping GooglePing;

	bool InviteMyCodeSend, InviteFriendCodeSend, IMEIBool;
	string IMEI;
	System.Exception e;


	public void OpenInviteWindow () {
		InviteWindow.SetActive(true);
	}

	public void SendFriendCode () {
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", "phone");
		IMEI = telephonyManager.Call<string>("getDeviceId");
		// Both query values are URL-escaped, and a null value becomes an empty string.
		www_friendcode = new WWW(url_server + "/Invite?imei=" + WWW.EscapeURL(IMEI ?? "") + "&friend_code=" + WWW.EscapeURL(FriendCodeText.text ?? ""));
		// Tells Update to poll www_friendcode.
		InviteFriendCodeSend = true;

	}

	void Start () {


		// The button stays hidden until a code is known or already stored.
		InviteButton.gameObject.SetActive(false);

		GooglePing = new Ping("203.0.113.76");

		// Any exception from the Java calls leaves IMEIBool false, which blocks the code request
		// and keeps the button hidden.
		try{
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", "phone");
			IMEI = telephonyManager.Call<string>("getDeviceId");
			IMEIBool = true;
		}catch(System.Exception){
			IMEIBool = false;

		}


		if(!PlayerPrefs.HasKey("MyCode")){
		if(IMEIBool == true){
			
				www_mycode = new WWW(url_server + "/Invite?imei=" + WWW.EscapeURL(IMEI ?? ""));
				InviteMyCodeSend = true;
			}else{
			InviteButton.gameObject.SetActive(false);
		}
		}else{
			if(IMEIBool == true){
				InviteButton.gameObject.SetActive(true);
			}else{
				InviteButton.gameObject.SetActive(false);
			}
		}
		
	}
	void Update () {

		// Ping.time stays -1 until a reply arrives, so nothing is read before the ping answers.
		if(GooglePing.time > 1){
			// InviteMyCodeSend is never cleared here, so the text is assigned again every frame
			// after the request finishes.
			if(InviteMyCodeSend == true && IMEIBool == true && www_mycode.isDone){
				InviteButton.gameObject.SetActive(true);
				MyCodeText.text = "" + www_mycode.text;
			}
			

		}
		if(GooglePing.time > 1){
		
		if(InviteFriendCodeSend == true && www_friendcode.isDone){
				
				// The flag is cleared first, so each reply is handled once.
				InviteFriendCodeSend = false;
				// The reply is matched as exact text, and any other reply shows nothing. "0" also
				// adds 3000 to the saved "score", which counts as 0 if it is absent.
				switch(www_friendcode.text){

					case "0":
						AndroidMessage.Create(Lang.mess["attention"] + "", Lang.mess["invite_error0"] + "");
						PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 3000);
						break;
					case "1":
						AndroidMessage.Create(Lang.mess["attention"] + "", Lang.mess["invite_error1"]+ "");
						break;
					case "2":
						AndroidMessage.Create(Lang.mess["attention"] + "", Lang.mess["invite_error2"]+ "");
						break;
				}
			}
			
	}
	}
}
