using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: starts in the first scene, then reads one command a line, as a player's
/// touches and keys and the physics' events, until the input ends or the game quits.
/// Usage: dotnet run --project example [-- --real-load] [--prefs FILE] &lt; commands.txt
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.realLoad = Array.IndexOf(args, "--real-load") >= 0;
		int prefs = Array.IndexOf(args, "--prefs");
		if (prefs >= 0) { PlayerPrefs.file = args[prefs + 1]; }
		Host.SceneBuilder = Scenes.Build;
		Host.LoadScene(Scenes.First);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		return 0;
	}

	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) { return; }
		Console.WriteLine("> " + line.Trim());
		string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length + 1) : "";
		switch (w[0])
		{
			case "call":
				string[] target = w[1].Split('.');
				Component script = Script(target[0]);
				if (script) { Host.Call(script, target[1], w.Length > 2 ? new object[] { w[2] } : new object[0]); }
				break;
			case "type":
				GameObject.Find(w[1]).GetComponent<Text>().text = rest.Substring(w[1].Length).Trim();
				break;
			case "frames":
				Host.Frames(int.Parse(w[1]));
				break;
			case "key":
				Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(w[1]), 0, 0);
				break;
			case "enter":
			case "leave":
				Host.Send(GameObject.Find(w[1]), w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.Find("Collider").GetComponent<Collider>());
				break;
			case "set":
			case "get":
				Member(w);
				break;
			case "move":
				GameObject.Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			case "turn":
				GameObject.Find(w[1]).transform.localEulerAngles = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			case "break":
				foreach (Component c in Host.Active()) { if (c is CharacterJoint) { UnityEngine.Object.Destroy(c); } }
				break;
			case "pref":
				int n;
				if (int.TryParse(w[2], out n)) { PlayerPrefs.SetInt(w[1], n); } else { PlayerPrefs.SetString(w[1], rest.Substring(w[1].Length).Trim()); }
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>The scene's first active component of that type.</summary>
	static Component Script(string type)
	{
		Component found = Host.Active().Find(c => c.GetType().Name == type);
		if (!found) { Console.WriteLine("no active " + type); }
		return found;
	}

	/// <summary>set Type.member value…, get Type.member: the physics' own values; get object: where it is.</summary>
	static void Member(string[] w)
	{
		string[] target = w[1].Split('.');
		if (target.Length == 1)
		{
			Transform t = GameObject.Find(w[1]).transform;
			Console.WriteLine(w[1] + " at " + t.position + ", turned " + t.localEulerAngles);
			return;
		}
		Component c = Script(target[0]);
		if (!c) { return; }
		FieldInfo f = c.GetType().GetField(target[1]);
		PropertyInfo p = c.GetType().GetProperty(target[1]);
		Type type = f != null ? f.FieldType : p.PropertyType;
		if (w[0] == "get")
		{
			object v = f != null ? f.GetValue(c) : p.GetValue(c);
			Console.WriteLine(w[1] + " = " + (v is Array ? string.Join(" ", (float[])v) : v));
			return;
		}
		object value = type == typeof(Vector3) ? new Vector3(Number(w[2]), Number(w[3]), Number(w[4]))
			: type == typeof(bool) ? bool.Parse(w[2]) : Convert.ChangeType(Number(w[2]), type);
		if (f != null) { f.SetValue(c, value); } else { p.SetValue(c, value); }
	}

	/// <summary>The scene's active texts, buttons, sliders, pages and windows, time and sound.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time x" + Time.timeScale + ", sound " + (AudioListener.pause ? "paused" : "on"));
		foreach (Component c in Host.Active())
		{
			Text t = c as Text;
			Button b = c as Button;
			Image i = c as Image;
			if (t) { Console.WriteLine("  " + t.name + ": " + t.text + (t.color.a < 1 ? "  (alpha " + Mathf.RoundToInt(t.color.a * 255) + ")" : "")); }
			else if (b) { Console.WriteLine("  [" + b.name + "]" + (b.image.sprite ? " " + b.image.sprite.name : "")); }
			else if (i && !c.GetComponent<Button>() && (i.sprite || i.fillAmount < 1)) { Console.WriteLine("  " + i.name + ": " + (i.sprite ? i.sprite.name : "fill " + i.fillAmount.ToString("0.##"))); }
			else if (c is Slider) { Console.WriteLine("  " + c.name + " = " + ((Slider)c).value); }
			else if (c is Transform && (c.name.EndsWith("Page") || c.name.EndsWith("Window") || c.name.StartsWith("StarImage"))) { Console.WriteLine("  <" + c.name + ">"); }
		}
	}
}
