// Small working replacement for the level-flow asset (MadLevelManager): the level list comes from the game's
// MadLevelConfiguration.txt (one line a level: name | type | scene | arguments), levels load through
// Application.LoadLevel, and the level profile is kept in PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level }

		static readonly string[][] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "MadLevelConfiguration.txt"))
			.Where(l => l.Contains('|') && !l.StartsWith('#')).Select(l => l.Split('|').Select(p => p.Trim()).ToArray()).ToArray();

		public static string arguments = "";
		public static string currentLevelName = levels[0][0];

		public static void LoadLevelByName(string levelName)
		{
			string[] level = levels.FirstOrDefault(l => l[0] == levelName);
			if (level == null)
			{
				Debug.LogError("Level \"" + levelName + "\" not found");
				return;
			}
			currentLevelName = level[0];
			arguments = level[3];
			Application.LoadLevel(level[2]);
		}

		public static void ReloadCurrent()
		{
			LoadLevelByName(currentLevelName);
		}

		public static bool HasNext(Type levelType)
		{
			return Next(levelType) != null;
		}

		public static void LoadNext(Type levelType)
		{
			LoadLevelByName(Next(levelType)[0]);
		}

		static string[] Next(Type levelType)
		{
			int current = Array.FindIndex(levels, l => l[0] == currentLevelName);
			return levels.Skip(current + 1).FirstOrDefault(l => l[1] == levelType.ToString());
		}
	}

	public static class MadLevelProfile
	{
		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			PlayerPrefs.SetInt(levelName + "_" + property, value ? 1 : 0);
		}

		public static void SetCompleted(string levelName, bool completed)
		{
			SetLevelBoolean(levelName, "completed", completed);
		}
	}
}
