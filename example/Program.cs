// The start: plays Unity's part for the game's scripts. It registers the scenes (Scenes.cs), loads the first,
// carries out one command a line from standard input (listed in the README), and saves PlayerPrefs at the end.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using OBDEZA;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float Frame = 0.02f;

	public static void Main()
	{
		Run(Console.In, "PlayerPrefs.txt");
	}

	public static void Run(TextReader input, string prefsPath)
	{
		EngineHost.Reset();
		EngineHost.UsePrefs(prefsPath);
		Scenes.Register();
		EngineHost.LoadScene(0);
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			try
			{
				Execute(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}
		PlayerPrefs.Save();
	}

	static void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", words.Skip(1));
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(words[1]) / Frame); i > 0 && !EngineHost.QuitRequested; i--)
					EngineHost.Step(Frame);
				break;
			case "click":
				Click(words[1], words[2], string.Join(" ", words.Skip(3)));
				break;
			case "slider":
				Find(words[1], g => g.GetComponent<Slider>() != null).GetComponent<Slider>().value = Number(words[2]);
				break;
			case "key":
				EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "mouse":
				EngineHost.MousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "fire":
				EngineHost.SetButton("Fire1", words[1] == "on");
				break;
			case "ui":
				EngineHost.PointerOverUI = words[1] == "on";
				break;
			case "touch":
			case "leave":
				Contact(words[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2]);
				break;
			case "anim":
				Find(words[1], g => g.GetComponent<CC_EvtActions>() != null).GetComponent<CC_EvtActions>().OnAnimEvent();
				break;
			case "show":
				Show(rest);
				break;
			case "tag":
				Console.WriteLine(string.Join(", ", GameObject.FindGameObjectsWithTag(rest).Select(g => g.name)));
				break;
			case "prefs":
				foreach (var pref in EngineHost.Prefs)
					Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			case "gui":
				foreach (string label in EngineHost.Labels)
					Console.WriteLine(label);
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The first active object of that name that fits.
	static GameObject Find(string name, Func<GameObject, bool> fits)
	{
		return EngineHost.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && fits(g))
			?? throw new ArgumentException("no active " + name + " for that");
	}

	// A UI button: calls the method on the script that has it, with the rest of the line as its argument.
	static void Click(string name, string method, string argument)
	{
		Func<MonoBehaviour, MethodInfo> publicMethod = s => s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
		MonoBehaviour script = Find(name, g => g.components.OfType<MonoBehaviour>().Any(s => publicMethod(s) != null))
			.components.OfType<MonoBehaviour>().First(s => publicMethod(s) != null);
		MethodInfo info = publicMethod(script);
		object[] args = info.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(argument) : (object)argument).ToArray();
		info.Invoke(script, args);
	}

	// The physics engine reports a contact: each side's scripts are given the other's collider.
	static void Contact(string message, string a, string b)
	{
		EngineHost.StartPending();
		Collider first = Find(a, g => g.GetComponent<Collider>()?.enabled == true).GetComponent<Collider>();
		Collider second = Find(b, g => g.GetComponent<Collider>()?.enabled == true && g != first.gameObject).GetComponent<Collider>();
		first.gameObject.SendMessage(message, second, SendMessageOptions.DontRequireReceiver);
		second.gameObject.SendMessage(message, first, SendMessageOptions.DontRequireReceiver);
	}

	static void Show(string name)
	{
		GameObject g = EngineHost.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
			?? throw new ArgumentException("no object " + name);
		Console.WriteLine(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position);
		if (g.GetComponent<Text>() is Text text)
			Console.WriteLine("  text: " + text.text + ", color " + text.color);
		if (g.GetComponent<Slider>() is Slider slider)
			Console.WriteLine("  slider: " + slider.value.ToString(CultureInfo.InvariantCulture));
		if (g.GetComponent<Image>() is Image image)
			Console.WriteLine("  image: " + (image.sprite == null ? "none" : image.sprite.name) + ", color " + image.color);
		if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
			Console.WriteLine("  sprite: color " + sprite.material.color + ", scale " + g.transform.localScale);
		if (g.GetComponent<Rigidbody>() is Rigidbody body)
			Console.WriteLine("  velocity: " + body.velocity);
		if (g.GetComponent<Animator>() is Animator animator)
			Console.WriteLine("  animator: trigger " + animator.trigger + ", bools " + string.Join(" ", animator.bools.Select(p => p.Key + "=" + p.Value)));
		if (g.GetComponent<AudioSource>() is AudioSource audio)
			Console.WriteLine("  audio: " + audio.clip?.name + (audio.isPlaying ? ", playing" : ""));
	}
}
