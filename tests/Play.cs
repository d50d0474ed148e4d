using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's start in this process, as a user would from a shell: saved data, then commands.
static class Play
{
	public const string Defaults = "ShowAds = yes\nGame Volume = 0.6\nStartingInfo = 1\nPistol1Level = 1\nSlot1 = weapon1\nHealthLevel = 1\nBarricadeLevel = 1\n";

	// What the run printed; saved data is given as "KEY = VALUE" lines, or null for none.
	public static string Run(string saved, params string[] commands)
	{
		string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "PlayerPrefs.txt");
		if (saved != null)
			File.WriteAllText(file, saved);
		return Capture(() => Program.Run(new StringReader(string.Join("\n", commands)), file));
	}

	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString().Replace("\r", "");
	}

	public static string[] Level(int level)
	{
		return new[] { "click Menu LoadScene Level " + level, "wait 0.1" };
	}

	// One shot toward the field.
	public static readonly string[] Fire = { "mouse 400 300", "fire on", "wait 0.1", "fire off" };

	// A shot, then the bullet reported on the first enemy's head or body.
	public static string[] Shoot(string part, int times = 1)
	{
		return Enumerable.Repeat(Fire.Append("touch Bullet(Clone) " + part).Append("wait 0.5"), times).SelectMany(c => c).ToArray();
	}

	// An enemy left at the barricade breaks it and kills the player.
	public static string[] Lose(string enemy)
	{
		return new[] { "wait 2", "touch " + enemy + " Barricade", "wait 15" };
	}

	public static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}
}
