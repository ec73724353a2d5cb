/*
 * Drives the main menu. It switches UI pages and lets the player cycle the map, mode and
 * checkpoint amount, and StartRace writes the chosen race setup into PlayerPrefs before loading
 * LoadScene. ChangeMode and ChangeAmountCheck recompute bonus points from the current map's award
 * and then call ChangeMap to redraw the labels; the award label and StartRace both add those
 * bonuses to the map award. Start repairs the selected car, starts a news request that Update
 * reads once it completes, seeds default preferences on first launch, and applies sound and
 * texture settings. All localized text comes from Lang.mess and is reapplied by LangText after
 * each language change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;


public class MainMenu : MonoBehaviour
{
	public Text[] 			ButtonMenu;
	public GameObject[]		Pages;
	public Slider 			QualityTexture;
	public Slider 			AmountDecor;
	public Button			SoundButton;
	public Sprite[]			SoundSprite;
	public Button			LanguageButtonSettings;
	public Sprite[]			LanguageSprite;
	/// <summary>
	/// Compared with the first field of the news response in Update to choose the up-to-date or
	/// out-of-date version sprite and text.
	/// </summary>
	public static int 		version_code = 13;
	public Text				VersionText;
	public Sprite[]			VersionSprite;
	public Button			VersionButton;
	public GameObject		NoneAdsButton;
	public GameObject		AdMobBanner;

	public Text 			ShopTextButton;
	public Text 			ShopTextTitle;

//	Levelmap
	public Sprite[]	levelmapImage;
	public string[] NameMaps;
	public int[]	 	Awards;
	public Text 		TitleMap;
	public Text 		TitleMode;
	public Text 		TitleAmounCheck;
	public Text 		TitleTime;
	public Text 		TitleAward;
	public Text 		GarageButton;
	public Text 		StartGameButton;
	public Text 		NameMap;
	public Text 		NameMode;
	public Text 		AmountCheck;
	public Text 		BestTime;
	public Text 		AwardMap;
	public Text 		BackText;
	public Image 		ImageLevelMap;

	/// <summary>
	/// Index into levelmapImage, NameMaps, Awards and the RaceTime keys; ChangeMap wraps it within
	/// levelmapImage.Length.
	/// </summary>
	private int 		curr_map_id;
	/// <summary>
	/// Mode index 0..4, wrapped in ChangeMode; the starting value 2 carries no bonus.
	/// </summary>
	private int			curr_mode_id = 2;
	/// <summary>
	/// Index 0..2 into the 0%/50%/100% labels; the starting value 2 (100%) carries no bonus.
	/// </summary>
	private int 		curr_amount_id = 2;

	/// <summary>
	/// Bonus points added to the map award; check_value is set only in ChangeAmountCheck and
	/// mode_value only in ChangeMode.
	/// </summary>
	private int 		check_value;
	private int 		mode_value;

//	NEWS
	private string 	url_server =		"http://servers.example/index.php/Offroad3";
	private WWW www_news;
	/// <summary>
	/// Cleared after the first successful news response so Update parses it only once.
	/// </summary>
	private bool news_send = true;
	private Exception e;

	public Text			TitleInviteText;
	public Text			DescriptInviteText;
	public Text			TitleMyCodeText;
	public Text			TitleFriendCodeText;
	public Text			PlaceholderFriendCodeText;
	public Text 		SendInviteText;
	public Text			BackInviteText;

	public GameObject StartButton;
	public GameObject LockImage;

	/// <summary>
	/// Stores the round score, checkpoint setting, mode and map index for the next scene, then
	/// loads LoadScene; a negative CarId only shows a message. Example: with an award of 1000, mode
	/// 1 and amount 0, GlobalScoreRound is 1000 + 650 + 500 = 2150.
	/// </summary>
	public void StartRace()
	{
		if (PlayerPrefs.GetInt ("CarId") >= 0) {
			PlayerPrefs.SetInt ("GlobalScoreRound", Awards [curr_map_id] + check_value + mode_value);
			PlayerPrefs.SetInt ("AmountCheck", curr_amount_id);
			PlayerPrefs.SetInt ("mode", curr_mode_id);
			PlayerPrefs.SetString ("loadlevel", "" + curr_map_id);
			Application.LoadLevel ("LoadScene");
		} else {
			AndroidMessage.Create ("" + Lang.mess ["attention"], "" + Lang.mess ["nonecar"]);
		}
	}

	/// <summary>
	/// Steps the setting with wraparound (next from 2 gives 0, prev from 0 gives 2); any other
	/// action keeps it and only recomputes the bonus. Setting 0 adds 50% of the map award and
	/// setting 1 adds 5%, so an award of 1000 gives 500 or 50; setting 2 adds nothing.
	/// </summary>
	public void ChangeAmountCheck(string action)
	{
		switch (action) {
		case "next":
			curr_amount_id++;
			if (curr_amount_id > 2) {
				curr_amount_id = 0;
			}
			break;
		case "prev":
			curr_amount_id--;
			if (curr_amount_id < 0) {
				curr_amount_id = 2;
			}
			break;
		}
		switch (curr_amount_id) {
		case 0:
			check_value = (int)Mathf.Round ((Awards [curr_map_id] / 100f) * 50);
			break;
		case 1:
			check_value = (int)Mathf.Round ((Awards [curr_map_id] / 100f) * 5);
			break;
		case 2:
			check_value = 0;
			break;
		}
		// The "null" action leaves the map unchanged and only refreshes the labels with the new
		// bonus.
		ChangeMap ("null");
	}

	/// <summary>
	/// Steps the mode with wraparound over 0..4; modes 1 and 3 add 65% of the map award (1000 gives
	/// 650), and the other modes add nothing.
	/// </summary>
	public void ChangeMode(string action)
	{
		switch (action) {
		case "next":
			curr_mode_id++;
			if (curr_mode_id > 4) {
				curr_mode_id = 0;
			}
			break;
		case "prev":
			curr_mode_id--;
			if (curr_mode_id < 0) {
				curr_mode_id = 4;
			}
			break;
		}
		switch (curr_mode_id) {
		case 0:
			mode_value = 0;
			break;
		case 1:
			mode_value = (int)Mathf.Round ((Awards [curr_map_id] / 100f) * 65);
			break;
		case 2:
			mode_value = 0;
			break;
		case 3:
			mode_value = (int)Mathf.Round ((Awards [curr_map_id] / 100f) * 65);
			break;
		case 4:
			mode_value = 0;
			break;
		}
		ChangeMap ("null");
	}

	/// <summary>
	/// For "next" or "prev" the map index moves with wraparound over levelmapImage.Length; any
	/// other action keeps it. Every label and the preview image are then rewritten from the current
	/// map, mode and checkpoint indexes.
	/// </summary>
	public void ChangeMap(string action)
	{
		switch (action) {
		case "next":
			curr_map_id++;
			if (curr_map_id > levelmapImage.Length - 1) {
				curr_map_id = 0;
			}
			break;
		case "prev":
			curr_map_id--;
			if (curr_map_id < 0) {
				curr_map_id = levelmapImage.Length - 1;
			}
			break;
		}

		if (curr_map_id == 0) {
			StartButton.SetActive (true);
			LockImage.SetActive (false);
		} else {
			StartButton.SetActive (true);
			LockImage.SetActive (false);
		}

		NameMap.text = "" + NameMaps [curr_map_id];

		string[] names_modes = new string[5];
		names_modes [0] = "" + Lang.mess ["mode0"];
		names_modes [1] = "" + Lang.mess ["mode1"];
		names_modes [2] = "" + Lang.mess ["mode2"];
		names_modes [3] = "" + Lang.mess ["mode3"];
		names_modes [4] = "" + Lang.mess ["mode4"];

		NameMode.text = "" + names_modes [curr_mode_id];

		string[] amount_checks = new string[3];
		amount_checks [0] = "0%";
		amount_checks [1] = "50%";
		amount_checks [2] = "100%";

		AmountCheck.text = "" + amount_checks [curr_amount_id];

		// The best time is stored as whole seconds; for example 3725 splits into 1 hour, 2 minutes
		// and 5 seconds and is shown as 1:2:5, without zero padding.
		if (PlayerPrefs.HasKey ("RaceTime" + curr_map_id)) {
			float RaceTime = PlayerPrefs.GetInt ("RaceTime" + curr_map_id);
			int HoursInt = (int)(RaceTime / 3600f);
			int MinutesInt = (int)((RaceTime - (HoursInt * 3600)) / 60f);
			int SecondsInt = (int)(RaceTime - (HoursInt * 3600) - (MinutesInt * 60));
			BestTime.text = "" + HoursInt + ":" + MinutesInt + ":" + SecondsInt;
		} else {
			BestTime.text = "00:00:00";
		}

		// Mode 0 always shows a zero award; other modes show the map award plus both bonuses.
		if (curr_mode_id == 0) {
			AwardMap.text = "0 " + Lang.mess ["score1"].ToString ().ToLower ();
		} else {
			AwardMap.text = "" + (Awards [curr_map_id] + mode_value + check_value) + " " + Lang.mess ["score1"].ToString ().ToLower ();
		}

		ImageLevelMap.sprite = levelmapImage [curr_map_id];
	}

	/// <summary>
	/// ButtonMenu needs at least 13 entries: 0..11 are filled here and 12 holds the news text
	/// written in Update.
	/// </summary>
	public void LangText()
	{
		ButtonMenu [0].text =  "" + Lang.mess ["startgame"].ToString ().ToUpper();
		ButtonMenu [1].text =  "" + Lang.mess ["settings"].ToString ().ToLower();
		ButtonMenu [2].text =  "" + Lang.mess ["exit2"].ToString ().ToLower();
		ButtonMenu [3].text =  "" + Lang.mess ["settings"];
		ButtonMenu [4].text =  "" + Lang.mess ["qualitytexture"];
		ButtonMenu [5].text =  "" + Lang.mess ["amountdecor"];
		ButtonMenu [6].text =  "" + Lang.mess ["sound"];
		ButtonMenu [7].text =  "" + Lang.mess ["language"];
		ButtonMenu [8].text =  "" + Lang.mess ["reset"];
		ButtonMenu [9].text =  "" + Lang.mess ["back"];
		ButtonMenu [10].text =  "" + Lang.mess ["invite_friend"];
		ButtonMenu [11].text =  "" + Lang.mess ["blocknews"];


		TitleMap.text = "" + Lang.mess ["titlemap"].ToString().ToUpper () + ":";
		TitleMode.text = "" + Lang.mess ["titlemode"].ToString ().ToUpper () + ":";
		TitleAmounCheck.text = "" + Lang.mess ["titleamountcheck"].ToString ().ToUpper () + ":";
		TitleTime.text = "" + Lang.mess ["titletime"].ToString ().ToUpper () + ":";
		TitleAward.text = "" + Lang.mess ["titleaward"].ToString ().ToUpper () + ":";

		GarageButton.text = "" + Lang.mess ["garage"].ToString().ToUpper();
		StartGameButton.text = "" + Lang.mess ["startgame1"].ToString ().ToUpper ();
		BackText.text = "" + Lang.mess ["back"].ToString ().ToUpper ();

		TitleInviteText.text = "" + Lang.mess ["title_invite"];
		DescriptInviteText.text = "" + Lang.mess ["descript_invite"];
		TitleMyCodeText.text = "" + Lang.mess ["mycode_invite"];
		TitleFriendCodeText.text = "" + Lang.mess ["friendcode_invite"];
		PlaceholderFriendCodeText.text = "" + Lang.mess ["pl_friendcode_invite"];
		SendInviteText.text = "" + Lang.mess ["send"];
		BackInviteText.text = "" + Lang.mess ["back"];

		ShopTextButton.text = "" +  Lang.mess ["shop"].ToString ().ToLower ();
		ShopTextTitle.text = "" +  Lang.mess ["shop"].ToString ().ToUpper ();
	}

	/// <summary>
	/// Only "none_ads" is handled. It calls the purchase API directly and through
	/// GameBillingManagerExample, and calls it again when GPaymnetManagerExample reports it is
	/// initialized; otherwise it shows an error message.
	/// </summary>
	public void Buy(string action)
	{
		switch (action) {
		case "none_ads":
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase ("none_ads");
			GameBillingManagerExample.purchase("none_ads");
			if(GPaymnetManagerExample.isInited) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("none_ads");
			} else {
				AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
			}
			break;
		}
	}


	void Start()
	{
		// Starts the payment helper before any Buy call can check GPaymnetManagerExample.isInited.
		GPaymnetManagerExample.init();

		// A page name left in PlayerPrefs by another scene reopens that page once and is then
		// cleared.
		if (PlayerPrefs.GetString("page").Length > 1) {
			OpenPage(""+PlayerPrefs.GetString("page"));
			PlayerPrefs.SetString("page", "");
		}

		// Needs both keys, so this is skipped on first launch, before the defaults below exist. If
		// the saved car slot is "0" in the semicolon list, CarId becomes the highest index marked
		// "1", or -1 if none is marked.
		if (PlayerPrefs.HasKey ("CarId") && PlayerPrefs.HasKey ("Cars")) {
			int CarInt = PlayerPrefs.GetInt ("CarId");
			string[] CarString = PlayerPrefs.GetString ("Cars").Split (";" [0]);

			if (CarInt != -1 && CarString [CarInt] == "0") {
				PlayerPrefs.SetInt ("CarId", -1);
				for (int i = 0; i < CarString.Length; i++) { 
					if (CarString [i] == "1") {
						PlayerPrefs.SetInt ("CarId", i);
					}
				}
			}



			// When the device ID matches one of the listed values, car slot 2 (and also slot 5 for
			// the second value) is marked "1" and the list is written back. Any exception from the
			// Android calls is caught and ignored.
			try {
				AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
				AndroidJavaObject phoneTelephonyManager = activity.Call<AndroidJavaObject> ("getSystemService", "phone");
				string UNIQUE_DEVICE_ID = phoneTelephonyManager.Call<string> ("getDeviceId");

				if ((UNIQUE_DEVICE_ID == "000000000000001")
					|| (UNIQUE_DEVICE_ID == "000000000000002")) {

					string NewCarString = "";
					CarString = PlayerPrefs.GetString ("Cars").Split (";" [0]);
					for (int i = 0; i < CarString.Length; i++) {
						if (UNIQUE_DEVICE_ID == "000000000000002") {
							if (i == 2 || i == 5) {
								CarString [i] = "1";
							}
						}
						if (UNIQUE_DEVICE_ID == "000000000000001") {
							if (i == 2) {
								CarString [i] = "1";
							}
						}
						// Rebuilds the semicolon-separated list so the entry count stays the same.
						NewCarString += CarString [i];
						if (i < CarString.Length - 1) {
							NewCarString += ";";
						}
					}

					PlayerPrefs.SetString ("Cars", NewCarString);
				}
			} catch (Exception e) {

			}
		}
			

		// The request runs in the background; Update polls it each frame.
		www_news = new WWW (url_server + "/Info?info=inform");

		// Runs on first launch only. It seeds the score and settings, sets CarId to -1 (no car
		// selected), and writes seven-entry ownership and upgrade lists of zeros.
		if (!PlayerPrefs.HasKey("firststart")) {
			PlayerPrefs.SetInt ("firststart", 1);
			PlayerPrefs.SetInt ("score", 25000);
			PlayerPrefs.SetInt ("AmountDecor", 3);
			PlayerPrefs.SetInt ("QualityTexture", 5);
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("control", 0);
			PlayerPrefs.SetInt ("CarId", -1);
			PlayerPrefs.SetInt ("HeightId", 0);
			PlayerPrefs.SetInt ("WheelId", 0);
			PlayerPrefs.SetInt ("BodyId", 0);
			PlayerPrefs.SetString ("Cars", "0;0;0;0;0;0;0");
			PlayerPrefs.SetString ("CarBody", "0;0;0;0;0;0;0");
			PlayerPrefs.SetString ("CarWheel", "0;0;0;0;0;0;0");
			PlayerPrefs.SetString ("CarHeight", "0;0;0;0;0;0;0");
		}
		if(PlayerPrefs.GetInt("sound") == 1)
			{
				AudioListener.pause = false;
			}else
			{
				AudioListener.pause = true;
			}

		// Draws the map page from the starting indexes before texts and settings are applied.
		ChangeMap ("null");
		LangText ();
		QualityTexture.value = PlayerPrefs.GetInt ("QualityTexture");
		AmountDecor.value = PlayerPrefs.GetInt ("AmountDecor");

		if(PlayerPrefs.GetInt("sound") == 1){
				SoundButton.image.sprite = SoundSprite[1];
			}else{
				SoundButton.image.sprite = SoundSprite[0];
			}

		// Lang is used directly as an index into LanguageSprite; an unset key reads as 0.
		LanguageButtonSettings.image.sprite = LanguageSprite[PlayerPrefs.GetInt("Lang")];

		// Maps quality 5..0 to masterTextureLimit 0..5, so a value of 3 gives limit 2, or
		// quarter-resolution textures. Any other value leaves the limit unchanged.
		switch (PlayerPrefs.GetInt("QualityTexture"))
		{
		case 5:
				QualitySettings.masterTextureLimit = 0;
				break;
		case 4:
				QualitySettings.masterTextureLimit = 1;
				break;
		case 3:
				QualitySettings.masterTextureLimit = 2;
				break;
		case 2:
				QualitySettings.masterTextureLimit = 3;
				break;
		case 1:
				QualitySettings.masterTextureLimit = 4;
				break;
		case 0:
				QualitySettings.masterTextureLimit = 5;
				break;
		}
	}

	/// <summary>
	/// Shows the localized help text for "ads", "x2", "x4" or "x6"; any other action does nothing.
	/// </summary>
	public void HelpMessage(string action)
	{
		switch (action) {
		case "ads":
			AndroidMessage.Create ("", "" + Lang.mess ["help_ads"]);
			break;
		case "x2":
			AndroidMessage.Create ("", "" + Lang.mess ["help_x2"]);
			break;
		case "x4":
			AndroidMessage.Create ("", "" + Lang.mess ["help_x4"]);
			break;
		case "x6":
			AndroidMessage.Create ("", "" + Lang.mess ["help_x6"]);
			break;
		}
	}

	/// <summary>
	/// Link pages keep the current page visible, and every other name hides all pages first, so
	/// "youtube" or an unknown name leaves no page shown. Page indexes used: 0 main menu, 1
	/// settings, 2 start game, 3 invite, 4 donate.
	/// </summary>
	public void OpenPage(string name_page)
	{		
		if (name_page == "vk" ||
			name_page == "market_new" ||
			name_page == "market") {
			
		}else{
		for (int i = 0; i < Pages.Length; i++) {
			Pages [i].SetActive (false);
		}
		}

		switch (name_page) {
		case "startgame":
			Pages [2].SetActive (true);
			// Opening the start page also asks the InterstitialAd object to show its banner.
			GameObject.Find("InterstitialAd").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner ();
			break;
		case "settings":
			Pages [1].SetActive (true);
			break;
		case "garage":
			PlayerPrefs.SetString ("loadlevel", "map_garage");
			Application.LoadLevel ("LoadScene");
			break;

		case "exit":
				Application.Quit();
			break;
		case "mainmenu":
			Pages [0].SetActive (true);
			break;
		case "vk":
			Application.OpenURL ("http://community.example/group");
			break;
		case "youtube":
			break;
		case "market_new":
			Application.OpenURL ("https://store.example/new");
			break;
		case "market":
			Application.OpenURL ("https://store.example/app");
			break;
		case "invite":
			Pages [3].SetActive (true);
			break;
		case "donate":
			Pages [4].SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Toggles the saved sound flag, the global audio pause and the button sprite together; sprite
	/// 1 means sound is on.
	/// </summary>
	public void EnableSound()
	{
		if (PlayerPrefs.GetInt ("sound") == 1) {
			SoundButton.image.sprite = SoundSprite[0];
			PlayerPrefs.SetInt ("sound", 0);
			AudioListener.pause = true;
		} else {
			SoundButton.image.sprite = SoundSprite[1];
			PlayerPrefs.SetInt ("sound", 1);
			AudioListener.pause = false;
		}
	}

	/// <summary>
	/// Writes both slider values, then applies the texture limit with the same mapping as Start.
	/// </summary>
	public void SaveSettings()
	{
		PlayerPrefs.SetInt ("QualityTexture", (int)QualityTexture.value);
		PlayerPrefs.SetInt ("AmountDecor", (int)AmountDecor.value);
		switch (PlayerPrefs.GetInt("QualityTexture"))
		{
		case 5:
			QualitySettings.masterTextureLimit = 0;
			break;
		case 4:
			QualitySettings.masterTextureLimit = 1;
			break;
		case 3:
			QualitySettings.masterTextureLimit = 2;
			break;
		case 2:
			QualitySettings.masterTextureLimit = 3;
			break;
		case 1:
			QualitySettings.masterTextureLimit = 4;
			break;
		case 0:
			QualitySettings.masterTextureLimit = 5;
			break;
		}
	}

	/// <summary>
	/// Restores the default slider values, which are saved only by SaveSettings, and turns sound on
	/// and saves it. The language is set to 0 for a Russian system language and to 1 otherwise,
	/// then the strings are reloaded.
	/// </summary>
	public void ResetSettings()
	{
		QualityTexture.value = 5;
		AmountDecor.value = 3;
		PlayerPrefs.SetInt ("sound", 1);
		AudioListener.pause = false;
		SoundButton.image.sprite = SoundSprite[1];

		if(Application.systemLanguage.ToString()== "Russian"){
			PlayerPrefs.SetInt ("Lang", 0);
			LanguageButtonSettings.image.sprite = LanguageSprite[0];
		}else if(Application.systemLanguage.ToString()== "English"){
			PlayerPrefs.SetInt ("Lang", 1);
			LanguageButtonSettings.image.sprite = LanguageSprite[1];
		}else
		{
			PlayerPrefs.SetInt ("Lang", 1);
			LanguageButtonSettings.image.sprite = LanguageSprite[1];
		}
		Lang.SelectLang ();
		LangText ();
	}

	/// <summary>
	/// Switches Lang from 0 to 1, and any other value to 0. Lang.SelectLang runs before LangText so
	/// the labels read the new table.
	/// </summary>
	public void ChangeLanguage()
	{
		if (PlayerPrefs.GetInt ("Lang") == 0) {
			PlayerPrefs.SetInt ("Lang", 1);
			LanguageButtonSettings.image.sprite = LanguageSprite[1];
		}else
		{
			PlayerPrefs.SetInt ("Lang", 0);
			LanguageButtonSettings.image.sprite = LanguageSprite[0];
		}
		Lang.SelectLang ();
		LangText ();
	}

	/// <summary>
	/// Once the request finishes without error, the response is split on ';'. Field 1 becomes the
	/// news text and field 0 is parsed as a version number and compared with version_code.
	/// </summary>
	void Update()
	{
			if (www_news.isDone && news_send && www_news.error == null) {
			news_send = false;

			string[]	news_event = www_news.text.Split (";" [0]);
			ButtonMenu [12].text = "" + news_event [1];
			VersionButton.gameObject.SetActive (true);
			if (int.Parse(news_event[0]) == version_code) {
				VersionButton.image.sprite = VersionSprite [0];
				VersionText.text = "" + Lang.mess ["version_actual"].ToString ().ToUpper ();
			} else {
				VersionButton.image.sprite = VersionSprite [1];
				VersionText.text = "" + Lang.mess ["version_none_actual"].ToString ().ToUpper ();
			}
		}
	}


}
