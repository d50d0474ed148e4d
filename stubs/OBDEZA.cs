// Stand-in for the cut-scene asset (OBDEZA): the controller whose animation events call OnAnimEvent on the
// cut-scene actions, the path type the actions' parameters name, and its warning log. Not the asset itself.
using UnityEngine;

namespace OBDEZA
{
	public class CutsceneController : MonoBehaviour { }

	[System.Serializable]
	public class CCTrPath { }

	public static class Dbg
	{
		public static void LogWarn(string format, params object[] args)
		{
			Debug.LogWarning(string.Format(format, args));
		}
	}
}
