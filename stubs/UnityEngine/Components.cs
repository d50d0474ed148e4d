// Stand-in for the Unity engine (UnityEngine): sprites, sound, animation, bodies, colliders and cameras.
// Not Unity: no renderer, audio device or physics solver; these keep the state the scripts set, move bodies by
// their velocity, cast rays against collider boxes, and print the sounds started.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("sound: " + (clip == null ? "" : clip.name));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("sound: " + (clip == null ? "" : clip.name));
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class Animator : Behaviour
	{
		internal string trigger;
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			trigger = name;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// Mass 1: an impulse adds itself to the velocity.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}
	}

	/// <summary>
	/// A box of the host's size, centred on its object's position.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin; this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.Active().Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled))
			{
				float enter = 0, exit = float.MaxValue;
				Vector3 p = c.transform.position;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { p.x - c.size.x / 2, p.y - c.size.y / 2, p.z - c.size.z / 2 }, hi = { p.x + c.size.x / 2, p.y + c.size.y / 2, p.z + c.size.z / 2 };
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (d[i] == 0)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
							exit = -1;
						continue;
					}
					float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	/// <summary>
	/// Looks along +z, one screen pixel to one world unit, screen (0,0) at the camera's own x/y.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }

		public static Camera[] allCameras
		{
			get { return Engine.Active().Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 me = transform.position;
			return new Ray(new Vector3(me.x + position.x, me.y + position.y, me.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position - transform.position;
		}
	}
}
