// Stand-in for the Unity engine's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems).
// Not Unity: nothing is drawn; the components keep what the scripts and the host set.
using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1;
		float current;

		// Held between minValue and maxValue, as a slider is.
		public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current
		{
			get { return Engine.Active().Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null); }
		}

		// Whether the pointer is over a UI element, as the host set it.
		public bool IsPointerOverGameObject()
		{
			return Input.pointerOverUI;
		}
	}
}
