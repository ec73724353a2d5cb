/*
 * Drives the main menu and the loading scene through Play. Each test starts from a fresh prefs
 * file, loads a scene, runs frames and "call" commands, then checks texts, sliders, sprites, saved
 * PlayerPrefs, the loaded level and the lines printed to the console. Prefs a test depends on are
 * written before Play.Scene loads the scene that reads them. Menu() gives a main menu on fresh
 * prefs after one frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static void Menu()
	{
		Play.Fresh();
		Play.Scene("MainMenu");
		Play.Run("frames 1");
	}

	[Fact]
	public void FirstStartTracksSavesTheMenuAndLoadsTheLoadingScreen()
	{
		Play.Fresh();
		// Scene and Run each return only what was printed during their own call, so the two are
		// joined to search both the load and the first frame.
		string o = Play.Scene(Scenes.First) + Play.Run("frames 1");
		Assert.Contains("[analytics] event Category/Action/label 100 screen=main", o);
		Assert.Equal("MainMenu", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadScene", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("score"));
	}

	[Fact]
	public void TimedLoadingPulsesTheHintCountsTwentyFivePerSecondAndActivatesTheSavedScene()
	{
		Play.Fresh();
		PlayerPrefs.SetString("loadlevel", "MainMenu");
		Play.Scene("LoadScene");
		List<int> alpha = new List<int>();
		// Samples the hint's alpha once per frame for 132 frames, scaled to 0..255 and rounded.
		for (int i = 0; i < 132; i++) { Play.Run("frames 1"); alpha.Add(Mathf.RoundToInt(Play.Get<Text>("EndTextProgress").color.a * 255)); }
		Assert.Equal("Loading level", Play.Text("Title1"));
		// The pulse must fall to 45 and afterwards climb back to 245, so the maximum is taken only
		// from the first 45 onward.
		Assert.Equal(45, alpha.Min());
		Assert.Equal(245, alpha.Skip(alpha.IndexOf(45)).Max());
		// 55% after 132 frames agrees with 25 per second only if each frame advances 1/60 s:
		// 132/60 = 2.2 s, and 2.2 times 25 = 55.
		Assert.Equal("55%", Play.Text("Progress"));
		Assert.Equal(0.55f, Play.Get<Image>("ProgressImage").fillAmount, 2);
		Assert.Null(Play.Find("StartGameButton"));
		// 120 more frames make 252 in all, 4.2 s or 105 at the same rate, after which Progress is
		// gone and the start button is shown.
		Play.Run("frames 120");
		Assert.Null(Play.Find("Progress"));
		Assert.NotNull(Play.Find("StartGameButton"));
		Play.Run("call LoadLevel.StartGame", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RealLoadingFollowsTheLoadsProgressAndActivatesTheScene()
	{
		Play.Fresh();
		Scenes.realLoad = true;
		PlayerPrefs.SetString("loadlevel", "MainMenu");
		Play.Scene("LoadScene");
		Play.Run("frames 1");
		// The expected fill is a progress of 0.9 times 1.1111, which is 0.99999, compared to four
		// decimal places and reached within one frame.
		Assert.Equal(0.9f * 1.1111f, Play.Get<Image>("ProgressImage").fillAmount, 4);
		Assert.NotNull(Play.Find("StartGameButton"));
		Assert.Null(Play.Find("Progress"));
		Play.Run("call LoadLevelisRealLoad.StartGame", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LanguageFollowsTheSystemOnlyOnTheFirstRun()
	{
		Play.Fresh();
		Application.systemLanguage = SystemLanguage.Russian;
		Lang.SelectLang();
		// A Russian system language on fresh prefs stores Lang 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
		Application.systemLanguage = SystemLanguage.English;
		// A saved Lang outlives a later system language: English here still leaves the Russian
		// texts.
		Lang.SelectLang();
		Assert.Equal("Русский", Lang.mess["lang"]);
		// Only after fresh prefs does a German system language take effect, and it gives English.
		Play.Fresh();
		Application.systemLanguage = SystemLanguage.German;
		Lang.SelectLang();
		Assert.Equal("English", Lang.mess["lang"]);
	}

	[Fact]
	public void ChangeLanguageTogglesTheFlagAndEveryText()
	{
		Menu();
		// Fresh prefs start in English, so one call switches to Russian (Lang 0) and a second call
		// switches back.
		Play.Run("call MainMenu.ChangeLanguage");
		Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
		Assert.Equal("flag-ru", Play.Get<Button>("LanguageButton").image.sprite.name);
		Assert.Equal("СТАРТ", Play.Text("StartText"));
		Play.Run("call MainMenu.ChangeLanguage");
		Assert.Equal("START", Play.Text("StartText"));
	}

	[Fact]
	public void PagesOpenOneAtATimeAndLinksKeepThem()
	{
		Menu();
		Assert.Contains("[banner]", Play.Run("call MainMenu.OpenPage startgame"));
		Assert.NotNull(Play.Find("StartGamePage"));
		Assert.Null(Play.Find("MainMenuPage"));
		foreach (string page in new[] { "settings", "invite", "donate", "mainmenu" })
		{
			Play.Run("call MainMenu.OpenPage " + page);
			// After each page opens, exactly one active Transform whose name ends in Page may
			// remain.
			Assert.Single(Host.Active(), c => c.name.EndsWith("Page") && c is Transform);
		}
		// market prints a [url] line and leaves the main menu page open.
		Assert.Contains("[url] https://store.example/app", Play.Run("call MainMenu.OpenPage market"));
		Assert.NotNull(Play.Find("MainMenuPage"));
		// garage saves map_garage as the level for the loading screen and moves to LoadScene, so
		// MainMenu is loaded again before exit is tried.
		Play.Run("call MainMenu.OpenPage garage", "frames 1");
		Assert.Equal("map_garage", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadScene", Application.loadedLevelName);
		Play.Scene("MainMenu");
		Assert.Contains("[quit]", Play.Run("frames 1", "call MainMenu.OpenPage exit"));
	}

	[Fact]
	public void ASavedPageOpensAtStartAndIsCleared()
	{
		Play.Fresh();
		PlayerPrefs.SetString("page", "settings");
		Play.Scene("MainMenu");
		Play.Run("frames 1");
		Assert.NotNull(Play.Find("SettingsPage"));
		Assert.Equal("", PlayerPrefs.GetString("page"));
	}

	[Fact]
	public void TrackChoiceWrapsAndSumsTheAward()
	{
		Play.Fresh();
		// 3725 seconds is 1 h 2 min 5 s, shown unpadded as 1:2:5 for the track saved under index
		// 2. The first "prev" from the starting track reaches it.
		PlayerPrefs.SetInt("RaceTime2", 3725);
		Play.Scene("MainMenu");
		Play.Run("frames 1", "call MainMenu.ChangeMap prev");
		Assert.Equal("Ridge", Play.Text("NameMap"));
		Assert.Equal("1:2:5", Play.Text("BestTime"));
		Assert.Equal("2600 score", Play.Text("AwardMap"));
		Play.Run("call MainMenu.ChangeMode prev", "call MainMenu.ChangeAmountCheck next");
		Assert.Equal("Loaded(up)", Play.Text("NameMode"));
		Assert.Equal("0%", Play.Text("AmountCheck"));
		// Mode prev and checkpoints next raise the award from 2600 to 5590; one more mode prev
		// gives 0.
		Assert.Equal("5590 score", Play.Text("AwardMap"));
		Play.Run("call MainMenu.ChangeMode prev");
		Assert.Equal("0 score", Play.Text("AwardMap"));
		// Mode prev, checkpoints prev and map next change each choice again: Forest, Without
		// load(down) and 100%, and a track with no saved time shows 00:00:00.
		Play.Run("call MainMenu.ChangeMode prev", "call MainMenu.ChangeAmountCheck prev", "call MainMenu.ChangeMap next");
		Assert.Equal("Forest", Play.Text("NameMap"));
		Assert.Equal("Without load(down)", Play.Text("NameMode"));
		Assert.Equal("100%", Play.Text("AmountCheck"));
		Assert.Equal("00:00:00", Play.Text("BestTime"));
	}

	[Fact]
	public void StartRaceNeedsACarAndSavesTheChoice()
	{
		Menu();
		// With the first-run CarId of -1, StartRace prints the no-car message.
		Assert.Contains("you have not purchased not one car", Play.Run("call MainMenu.StartRace"));
		PlayerPrefs.SetInt("CarId", 4);
		Play.Run("call MainMenu.ChangeMode next", "call MainMenu.StartRace", "frames 1");
		// Car 4 with the next mode saves an award of 1650, checkpoint setting 2 and mode 3. It
		// queues level "0", the track scene that Play.Race also loads.
		Assert.Equal(1650, PlayerPrefs.GetInt("GlobalScoreRound"));
		Assert.Equal(2, PlayerPrefs.GetInt("AmountCheck"));
		Assert.Equal(3, PlayerPrefs.GetInt("mode"));
		Assert.Equal("0", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadScene", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunWritesDefaultsAndAnUnownedCarIsReplaced()
	{
		Menu();
		// The first frame on fresh prefs writes 25000 score, CarId -1, texture quality 5, decor 3
		// and sound on.
		Assert.Equal(25000, PlayerPrefs.GetInt("score"));
		Assert.Equal(-1, PlayerPrefs.GetInt("CarId"));
		Assert.Equal(5, Play.Get<Slider>("QualityTexture").value);
		Assert.Equal(3, Play.Get<Slider>("AmountDecor").value);
		Assert.Equal("sound-on", Play.Get<Button>("SoundButton").image.sprite.name);
		PlayerPrefs.SetInt("CarId", 1);
		// Cars marks cars 2 and 4 with 1 and car 1 with 0, and the unowned CarId 1 becomes 4. With
		// "0;0;0", no car is marked and CarId goes back to -1.
		PlayerPrefs.SetString("Cars", "0;0;1;0;1;0;0");
		Play.Scene("MainMenu");
		Play.Run("frames 1");
		Assert.Equal(4, PlayerPrefs.GetInt("CarId"));
		PlayerPrefs.SetInt("CarId", 1);
		PlayerPrefs.SetString("Cars", "0;0;0");
		Play.Scene("MainMenu");
		Play.Run("frames 1");
		Assert.Equal(-1, PlayerPrefs.GetInt("CarId"));
	}

	[Fact]
	public void SettingsToggleSoundApplyQualityAndReset()
	{
		Menu();
		Play.Run("call MainMenu.EnableSound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		Assert.Equal("sound-off", Play.Get<Button>("SoundButton").image.sprite.name);
		for (int q = 0; q <= 5; q++)
		{
			Play.Get<Slider>("QualityTexture").value = q;
			Play.Run("call MainMenu.SaveSettings");
			// The texture limit runs opposite to the slider: q 0 gives limit 5, and q 5 gives 0,
			// Unity's full-resolution setting.
			Assert.Equal(5 - q, QualitySettings.masterTextureLimit);
		}
		Play.Get<Slider>("AmountDecor").value = 1;
		// Decor 1 and Lang 0 are set first so ResetSettings can be seen restoring decor 3, sound
		// 1, Lang 1 and the English texts.
		PlayerPrefs.SetInt("Lang", 0);
		Play.Run("call MainMenu.ResetSettings");
		Assert.Equal(3, Play.Get<Slider>("AmountDecor").value);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Lang"));
		Assert.Equal("START", Play.Text("StartText"));
	}

	[Fact]
	public void BuyingAsksBillingWhichAnswersUnpaidAndHelpShowsDialogs()
	{
		Menu();
		// The prefs file is read before buying so the later equality check shows that neither call
		// wrote any pref.
		string prefs = File.ReadAllText(PlayerPrefs.file);
		string o = Play.Run("call MainMenu.Buy none_ads", "call MainMenu.HelpMessage x4");
		// Counts the unpaid answers by splitting on the phrase: n occurrences give n + 1 pieces.
		Assert.Equal(3, o.Split("none_ads: unpaid").Length - 1);
		Assert.Equal(prefs, File.ReadAllText(PlayerPrefs.file));
		Assert.Contains("[dialog] : This option will increase the number of points awarded for any track in x4.", o);
	}
}
