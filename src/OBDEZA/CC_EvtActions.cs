/*
 * Base for cutscene event actions: each subclass does its work when OnAnimEvent is called.
 */
using UnityEngine;

namespace OBDEZA {
	public abstract class CC_EvtActions : MonoBehaviour {
		[SerializeField][HideInInspector] protected CutsceneController m_CC;

		public CutsceneController CC {
			get { return m_CC; }
			set { m_CC = value; }
		}
		
		public abstract void OnAnimEvent ();
	}
}
