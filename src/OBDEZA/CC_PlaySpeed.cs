/*
 * Sets the global time scale to a configured factor when its cutscene event fires.
 */
using UnityEngine;

namespace OBDEZA {
	public class CC_PlaySpeed : CC_EvtActions {

		public float	m_PlaybackSpeed = 1.0f;		// Playback speed factor, > 1.0 fast, < 1.0, slow

		void Update () {
		}
		
		public override void OnAnimEvent ()	{
			Time.timeScale = m_PlaybackSpeed;
		}
	}
}
