/*
 * Runs once at startup. It starts analytics and sends one event, then reads the phone's device ID
 * through Android. For a few listed IDs it sets the stored score, then sends the ID to the server.
 * Finally it hands off to the main menu through LoadScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class OneStartGame : MonoBehaviour
{
	WWW www_imei;
	Exception e;
	private string url_server = "http://servers.example/index.php/Offroad3";
	void Start()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking ();
		SA_Singleton<AndroidGoogleAnalytics>.instance.EnableAdvertisingIdCollection (true);
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Category", "Action", "label", 100, "screen", "main");

		// An exception from any Android call skips the rest of this block, but the scene load
		// below still runs.
		try
		{
						AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
						AndroidJavaObject phoneTelephonyManager = activity.Call<AndroidJavaObject> ("getSystemService", "phone");
						string UNIQUE_DEVICE_ID = phoneTelephonyManager.Call<string> ("getDeviceId");

			            if ((UNIQUE_DEVICE_ID == "000000000000003")
							|| (UNIQUE_DEVICE_ID == "000000000000004")
							|| (UNIQUE_DEVICE_ID == "000000000000005")) {

							PlayerPrefs.SetInt ("score", 160000);
						}
						www_imei = new WWW(url_server+"/Auth?imei="+UNIQUE_DEVICE_ID);

		}
		catch (Exception e)
		{



		}
		PlayerPrefs.SetString ("loadlevel", "MainMenu");
		Application.LoadLevel ("LoadScene");
	}

	void Update()
	{

	}

}
