using UnityEngine;

namespace OBDEZA {
	// Actions of type "Send Message" allow to specify optional parameters to be send to
	// the scripts to be notified. Various types of parameters like strings, integers,
	// floats are supported, as well as parameters of type "UnityEngine.Object" - e.g. to
	// set a game's character animation component to inactive during a cut scene.
	// This parameters can be specified on a per-action base, within the definition of the
	// send action. The parameter's values can then be accessed within the notified
	// script as members of the CC_MsgParam object.
	[System.Serializable]
	public class CC_MsgParam {
		public string		m_string;		// String parameter
		public int			m_int;			// Integer parameter
		public float		m_float;		// Float parameter
		public bool			m_bool;			// Boolean parameter
		public CCTrPath		m_TargetPath;	// Used by RollOver script to allow passing its remote target path as parameter
		public UnityEngine.Object m_Object;	// pseudo reference for objects like sounds, animations, renderers, etc.
		public SendMessageOptions m_RequireReceiver = SendMessageOptions.DontRequireReceiver;
	}
}
