using UnityEngine;

namespace OBDEZA {
	public class CC_GUI : CC_EvtActions {

		public GameObject m_DialogGO;

		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}

		public override void OnAnimEvent ()	{
			// A missing GUI GO indicates an error in configuration or scripting!
			if (m_DialogGO == null)	{
				Dbg.LogWarn("CC_GUI.OnAnimEvent: no dialog GO specified: {0}", name);
				return;
			}
			// Tell the GameObject to start its dialog routine
			m_DialogGO.SendMessage("StartDialog", this);
		}
	}
}
