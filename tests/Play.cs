using System;
using System.IO;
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
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Program.Run(new StringReader(string.Join("\n", commands)), file);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString().Replace("\r", "");
	}

	// Commands that start a level with the defaults saved and the starting panel already seen.
	public static string[] Level(int level, params string[] then)
	{
		string[] start = { "click Menu LoadScene Level " + level, "wait 0.1" };
		string[] all = new string[start.Length + then.Length];
		start.CopyTo(all, 0);
		then.CopyTo(all, start.Length);
		return all;
	}
}
