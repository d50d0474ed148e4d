using UnityEngine;

namespace OBDEZA {
	public class CC_LoadLevel : CC_EvtActions {
		
		public string		m_ToLoadLevel;		// Name of level to load, file name w/o .unity extension
		
		void Update () {
		}

		public override void OnAnimEvent ()	{
			Camera[] cams = Camera.allCameras;
			// Switch off all cameras to avoid pops when switching to the new level.
			for (int i=0;i<cams.Length;i++)
				cams[i].enabled = false;
			// Switch to specified target level
			Application.LoadLevel(m_ToLoadLevel);
		}
	}
}
