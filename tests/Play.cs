using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene with the example's builders on prefs of the test's own, and runs the
/// example's commands, giving back what they printed.</summary>
static class Play
{
	public static void Fresh()
	{
		PlayerPrefs.file = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("http_proxy", null);
		Environment.SetEnvironmentVariable("PING_ADDRESS", null);
		Host.quit = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
		Scenes.realLoad = false;
		Application.systemLanguage = SystemLanguage.English;
		Host.SceneBuilder = Scenes.Build;
	}

	public static string Scene(string name)
	{
		return Run(() => Host.LoadScene(name));
	}

	/// <summary>A track scene with car, mode, checkpoints, wheel set and body chosen, after one frame.</summary>
	public static string Race(int car = 0, int mode = 2, int check = 2, int wheel = 8, int body = 0, int height = 0)
	{
		Fresh();
		PlayerPrefs.SetInt("CarId", car);
		PlayerPrefs.SetInt("mode", mode);
		PlayerPrefs.SetInt("AmountCheck", check);
		PlayerPrefs.SetInt("WheelId", wheel);
		PlayerPrefs.SetInt("BodyId", body);
		PlayerPrefs.SetInt("HeightId", height);
		PlayerPrefs.SetInt("GlobalScoreRound", 1000);
		PlayerPrefs.SetInt("sound", 1);
		return Scene("0") + Run("frames 1");
	}

	public static string Run(params string[] lines)
	{
		return Run(() => { foreach (string line in lines) { Program.Run(line); } });
	}

	static string Run(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Text(string name)
	{
		return Get<Text>(name).text;
	}

	/// <summary>The named object's component, shown or not; without a name, the first active one.</summary>
	public static T Get<T>(string name = null) where T : Component
	{
		if (name == null) { return (T)Host.Active().Find(c => c is T); }
		GameObject go = Host.objects.Find(g => g.name == name);
		return go == null ? null : go.GetComponent<T>();
	}
}
