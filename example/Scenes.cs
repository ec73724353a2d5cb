using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the scene files' part, which are not part of this code: for each scene name it makes the
/// objects and components that the scripts look up, with the values the inspector would hold.
/// </summary>
public static class Scenes
{
	public const string First = "Start";
	public static bool realLoad;
	public static readonly string[] Cars = { "NIVA", "UAZ469", "UAZ452D", "URAL", "KAMAZ", "PAZ3205", "ATV", "HUMMER", "ZIL", "TIGER", "ZIL130", "GAZ66" };
	public const int Checks = 4;

	public static void Build(string name)
	{
		int track;
		if (name == First) { Obj("OneStartGame").AddComponent<OneStartGame>(); }
		else if (name == "LoadScene") { Loading(); }
		else if (name == "MainMenu") { Menu(); }
		else if (int.TryParse(name, out track)) { Track(); }
		else { Console.WriteLine("[scene] " + name + " is empty here: its scripts are not part of this code"); }
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; }
		go.SetActive(active);
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text Txt(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Text>();
	}

	static Button Btn(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	static Sprite[] Sprites(params string[] names)
	{
		return Array.ConvertAll(names, n => new Sprite { name = n });
	}

	/// <summary>Fills the named Text fields of a script with texts of the same names.</summary>
	static void Texts(Component script, GameObject parent, params string[] fields)
	{
		foreach (string f in fields) { script.GetType().GetField(f).SetValue(script, Txt(f, parent)); }
	}

	static void Loading()
	{
		Obj("Lang").AddComponent<Lang>();
		GameObject canvas = Obj("Canvas");
		GameObject go = Obj("LoadLevel", canvas);
		Component screen = realLoad ? go.AddComponent<LoadLevelisRealLoad>() : (Component)go.AddComponent<LoadLevel>();
		Texts(screen, canvas, "Title1", "Title2", "Progress", "EndTextProgress");
		screen.GetType().GetField("StartGameButton").SetValue(screen, Btn("StartGameButton", canvas, false));
		screen.GetType().GetField("ProgressImage").SetValue(screen, Obj("ProgressImage", canvas).AddComponent<Image>());
	}

	static void Menu()
	{
		Obj("Lang").AddComponent<Lang>();
		GameObject canvas = Obj("Canvas");
		MainMenu m = Obj("MainMenu").AddComponent<MainMenu>();
		string[] pages = { "MainMenuPage", "SettingsPage", "StartGamePage", "InvitePage", "DonatePage" };
		m.Pages = Array.ConvertAll(pages, p => Obj(p, canvas, p == pages[0]));
		string[] buttons = { "StartText", "SettingsText", "ExitText", "SettingsTitle", "QualityTextureText", "AmountDecorText", "SoundText", "LanguageText", "ResetText", "BackText", "InviteText", "NewsTitle", "NewsText" };
		m.ButtonMenu = new Text[buttons.Length];
		for (int i = 0; i < buttons.Length; i++) { m.ButtonMenu[i] = Txt(buttons[i], m.Pages[i < 3 || i > 9 ? 0 : 1]); }
		m.QualityTexture = Obj("QualityTexture", m.Pages[1]).AddComponent<Slider>();
		m.AmountDecor = Obj("AmountDecor", m.Pages[1]).AddComponent<Slider>();
		m.SoundButton = Btn("SoundButton", m.Pages[1]);
		m.SoundSprite = Sprites("sound-off", "sound-on");
		m.LanguageButtonSettings = Btn("LanguageButton", m.Pages[1]);
		m.LanguageSprite = Sprites("flag-ru", "flag-en");
		m.VersionButton = Btn("VersionButton", m.Pages[0], false);
		m.VersionText = Txt("VersionText", m.VersionButton.gameObject);
		m.VersionSprite = Sprites("version-actual", "version-update");
		m.NoneAdsButton = Btn("NoneAdsButton", m.Pages[4]).gameObject;
		m.AdMobBanner = Obj("AdMobBanner", canvas);
		Texts(m, m.Pages[0], "ShopTextButton");
		Texts(m, m.Pages[4], "ShopTextTitle");
		m.levelmapImage = Sprites("track0", "track1", "track2");
		m.NameMaps = new[] { "Forest", "Quarry", "Ridge" };
		m.Awards = new[] { 1000, 1500, 2600 };
		Texts(m, m.Pages[2], "TitleMap", "TitleMode", "TitleAmounCheck", "TitleTime", "TitleAward", "GarageButton", "StartGameButton",
			"NameMap", "NameMode", "AmountCheck", "BestTime", "AwardMap", "BackText");
		m.ImageLevelMap = Obj("ImageLevelMap", m.Pages[2]).AddComponent<Image>();
		m.StartButton = Obj("StartButton", m.Pages[2]);
		m.LockImage = Obj("LockImage", m.Pages[2]);
		Texts(m, m.Pages[3], "TitleInviteText", "DescriptInviteText", "TitleMyCodeText", "TitleFriendCodeText", "PlaceholderFriendCodeText", "SendInviteText", "BackInviteText");
		InviteFriends invite = Obj("InviteFriends").AddComponent<InviteFriends>();
		invite.InviteButton = Btn("InviteButton", m.Pages[0]);
		invite.InviteWindow = m.Pages[3];
		Texts(invite, m.Pages[3], "MyCodeText", "FriendCodeText");
		Obj("InterstitialAd").AddComponent<AndroidAdMobBannerInterstitial>();
	}

	static void Track()
	{
		Obj("Lang").AddComponent<Lang>();
		GameObject mainObj = Obj("MAIN(~)");
		Main m = mainObj.AddComponent<Main>();
		mainObj.AddComponent<AndroidAdMobBannerInterstitial>();
		GameObject canvas = Obj("Canvas(~)");
		m.EndRoundWindow = Obj("EndRoundWindow", canvas, false);
		string[] end = { "EndTitle", "EndTime", "EndScore", "EndGarage", "EndLastCheckpoint", "EndMenu", "EndRestart" };
		m.EndRoundText = Array.ConvertAll(end, n => Txt(n, m.EndRoundWindow));
		m.EndRoundStarImage = Array.ConvertAll(new[] { "StarImage1", "StarImage2", "StarImage3" }, n => Obj(n, m.EndRoundWindow, false));
		m.ResetButton = Btn("ResetButton", m.EndRoundWindow).gameObject;
		m.RestartButton = Btn("RestartButton", m.EndRoundWindow).gameObject;
		Texts(m, canvas, "SpeedoText", "RaceTimeText");
		m.ChangeCamera_text = Txt("CameraText", canvas);
		m.Wd42Button = Btn("WD42Button", canvas);
		m.Wd42Sprite = Sprites("4wd", "2wd");
		m.KorobkaButtons = new[] { Btn("GearD", canvas), Btn("GearN", canvas), Btn("GearR", canvas) };
		m.KorobkaSpriteGray = Sprites("D-gray", "N-gray", "R-gray");
		m.KorobkaSpriteGreen = Sprites("D-green", "N-green", "R-green");
		m.DPlusMinusButton = new[] { Btn("DPlus", canvas), Btn("DMinus", canvas) };
		m.DPlusMinusSpriteGray = Sprites("D+gray", "D-gray");
		m.DPlusMinusSpriteGreen = Sprites("D+green", "D-green");
		m.HandbrakeButton = Btn("HandbrakeButton", canvas);
		m.HandbrakeSprite = Sprites("handbrake-off", "handbrake-on");
		m.PauseWindow = Obj("PauseWindow", canvas, false);
		m.VolumeButton = Btn("VolumeButton", m.PauseWindow);
		m.VolumeSprite = Sprites("sound-off", "sound-on");
		Texts(m, m.PauseWindow, "TitlePause", "ContinueText", "VolumeText", "InMenuText", "LastCheckpointText", "ExitText", "RessetingText", "InGaragePauseText");
		Control control = Obj("Control", canvas).AddComponent<Control>();
		control.ControlsObjects = new[] { Obj("Controls0", canvas), Obj("Controls1", canvas) };
		FastMessage message = Obj("FastMessage", canvas).AddComponent<FastMessage>();
		message.FastMessageText = Txt("FastMessageText", canvas, false);
		RessetingRotation flip = Obj("FlipReset", canvas).AddComponent<RessetingRotation>();
		flip.ButtonForResseting = Btn("FlipButton", canvas, false).gameObject;

		foreach (string name in Cars) { Car(name); }
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<CarCameras>();
		cam.AddComponent<CarCamerasController>().cameras = new[] { Obj("Camera0", cam), Obj("Camera1", cam, false), Obj("Camera2", cam, false) };

		At(Obj("start-up"), 0, 1, 0);
		At(Obj("start-down"), 0, 21, 500).transform.localEulerAngles = new Vector3(0, 180, 0);
		Obj("start", At(Obj("startpoint_prefab"), 0, 0, 10)).AddComponent<Checkpoints>();
		Obj("finish", At(Obj("finishpoint_prefab"), 0, 20, 490)).AddComponent<Checkpoints>();
		for (int i = 0; i < Checks; i++)
		{
			GameObject check = At(Obj("check" + i), 0, 5 * i, 100 * (i + 1));
			check.tag = "dop_checkpoint";
			check.AddComponent<Checkpoints>();
			At(Obj("check0-" + i), 0, 5 * i, 100 * (i + 1) - 10).AddComponent<checkpoint_save>();
		}
		GameObject trailer = Obj("Trailer");
		trailer.tag = "Trailer";
		trailer.AddComponent<Rigidbody>().mass = 800;
		trailer.AddComponent<RessetingTrailer>();
		for (int i = 1; i <= 3; i++) { Obj("gryz" + i, trailer); }
		At(Obj("Pit"), 0, -30, 250).AddComponent<FailRound>();
		At(Obj("Mud"), 0, 0, 150).AddComponent<Gryaz>();
		GameObject sprays = Obj("Sprays");
		GroundWheel ground = sprays.AddComponent<GroundWheel>();
		foreach (System.Reflection.FieldInfo f in typeof(GroundWheel).GetFields())
		{
			if (f.FieldType != typeof(GameObject) || f.IsStatic) { continue; }
			GameObject particles = Obj(f.Name, sprays);
			particles.AddComponent<ParticleSystem>();
			f.SetValue(ground, particles);
		}
		ground.SprayFL.AddComponent<Renderer>().sharedMaterial = new Material { name = "mud" };
		GameObject rain = Obj("RainHard");
		rain.AddComponent<EllipsoidParticleEmitter>();
		rain.AddComponent<Weather>();
		Arrow arrow = Obj("Arrow").AddComponent<Arrow>();
		arrow.Strelka = Obj("Strelka", arrow.gameObject);
	}

	/// <summary>A car with its 9 wheel sets; the three-axle trucks carry a second rear pair three levels down.</summary>
	static void Car(string name)
	{
		GameObject car = Obj(name);
		car.tag = "Car";
		car.AddComponent<Rigidbody>().mass = 1500;
		car.AddComponent<CarDynamics>();
		car.AddComponent<AerodynamicResistance>();
		car.AddComponent<Drivetrain>();
		car.AddComponent<Axles>();
		car.AddComponent<AxisCarController>();
		car.AddComponent<Arcader>().enabled = false;
		At(Obj("body", car), 0, 0.5f, 0);
		for (int j = 1; j <= 5; j++) { Obj("tuning" + j, car); }
		if (name == "GAZ66") { Obj("kuzov", car); }
		Obj("Collider", car).AddComponent<Collider>();
		At(Obj("tow_ConnectionPoint", car), 0, 0.5f, -2.5f);
		At(Obj("pricep", car), 0, 0, -5);
		bool threeAxles = name == "URAL" || name == "KAMAZ" || name == "ZIL";
		for (int w = 0; w < 9; w++)
		{
			GameObject set = Obj("Wheels" + w, car);
			At(Obj("WheelFL", set), -0.8f, -0.3f, 1.4f).AddComponent<Wheel>();
			At(Obj("WheelFR", set), 0.8f, -0.3f, 1.4f).AddComponent<Wheel>();
			At(Obj("WheelRL", set), -0.8f, -0.3f, -1.2f).AddComponent<Wheel>();
			At(Obj("WheelRR", set), 0.8f, -0.3f, -1.2f).AddComponent<Wheel>();
			if (!threeAxles) { continue; }
			GameObject rear = Obj("RearAxle2", set);
			At(Obj("WheelRL-2", rear), -0.8f, -0.3f, -2.6f).AddComponent<Wheel>();
			At(Obj("WheelRR-2", rear), 0.8f, -0.3f, -2.6f).AddComponent<Wheel>();
		}
	}
}
