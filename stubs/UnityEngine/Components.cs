// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use, a plain box
// physics with triggers and wall hits, and top-down cameras. No renderer and no real audio: what would be
// seen or heard is kept as state and written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	/// <summary>No sound: play, pause and stop are logged. A clip length set by the host (0: endless)
	/// ends the sound by itself.</summary>
	public class AudioSource : Component
	{
		float level = 1;
		float left;
		bool paused;
		public float length;

		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!paused) left = length;
			paused = false;
			isPlaying = true;
			Engine.Log("play " + name + " volume " + level.ToString(CultureInfo.InvariantCulture));
		}

		public void Pause()
		{
			if (!isPlaying) return;
			isPlaying = false;
			paused = true;
			Engine.Log("pause " + name);
		}

		public void Stop()
		{
			if (isPlaying || paused) Engine.Log("stop " + name);
			isPlaying = false;
			paused = false;
		}

		internal void tick(float seconds)
		{
			if (isPlaying && length > 0 && (left -= seconds) <= 0) isPlaying = false;
		}
	}

	public class Animation : Component
	{
		/// <summary>
		/// The stub only logs the name; Unity would play the clip.
		/// </summary>
		public void Play() { Engine.Log("animation " + name); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Nothing reads useGravity and step adds no gravity, unlike Unity, which pulls a body with
		/// useGravity set downward.
		/// </summary>
		public bool useGravity = true;
		public float drag;
	}

	/// <summary>A box centred on its transform, as big as its localScale.</summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal bool overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 sa = transform.localScale, sb = other.transform.localScale;
			return Mathf.Abs(a.x - b.x) * 2 < sa.x + sb.x && Mathf.Abs(a.y - b.y) * 2 < sa.y + sb.y && Mathf.Abs(a.z - b.z) * 2 < sa.z + sb.z;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	/// <summary>Looks straight down from its position; x and z of the world are x and y of the screen.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera[] allCameras { get { return Array.ConvertAll(Engine.objects.FindAll(o => o.active && o.GetComponent(typeof(Camera))).ToArray(), o => (Camera)o.GetComponent(typeof(Camera))); } }

		float pixels { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * pixels, Screen.height / 2f + (p.z - c.z) * pixels, c.y - p.y);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / pixels, c.y, c.z + (p.y - Screen.height / 2f) / pixels), new Vector3(0, -1, 0));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Hits the active collider straight under the ray with the highest top.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float top = float.MinValue;
			foreach (Collider c in colliders())
			{
				Vector3 p = c.transform.position, s = c.transform.localScale;
				// The ray's direction is ignored. The hit is the collider under the origin's x and
				// z with the highest top, while Unity follows the direction and returns the
				// nearest hit along it.
				if (Mathf.Abs(ray.origin.x - p.x) * 2 > s.x || Mathf.Abs(ray.origin.z - p.z) * 2 > s.z || p.y + s.y / 2 <= top) continue;
				top = p.y + s.y / 2;
				hit.transform = c.transform;
			}
			return hit.transform;
		}

		static List<Collider> colliders()
		{
			return Engine.objects.FindAll(o => o.active && o.collider).ConvertAll(o => o.collider);
		}

		internal static void reset() { touching.Clear(); }

		/// <summary>Moves the rigidbodies, then sends the trigger messages and turns rigidbodies back from
		/// walls.</summary>
		internal static void step(float dt)
		{
			foreach (GameObject o in Engine.objects.FindAll(o => o.active && o.rigidbody))
			{
				Rigidbody body = o.rigidbody;
				o.transform.position = o.transform.position + body.velocity * dt;
				// Drag here damps only x and z; Unity damps the vertical velocity too.
				body.velocity.x -= body.velocity.x * body.drag * dt;
				body.velocity.z -= body.velocity.z * body.drag * dt;
			}
			List<Collider> all = colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.rigidbody && !b.rigidbody) || !a.overlaps(b)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						now.Add((a, b));
						string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
						a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
					}
					else if (!a.rigidbody || !b.rigidbody)
					{
						bounce(a.rigidbody ? a : b, a.rigidbody ? b : a, dt);
					}
				}
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || !a || !b) continue;
				a.gameObject.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
			}
			touching = now;
		}

		static void bounce(Collider moving, Collider wall, float dt)
		{
			Rigidbody body = moving.rigidbody;
			Vector3 hitVelocity = body.velocity;
			Vector3 d = moving.transform.position - wall.transform.position;
			Vector3 s = (moving.transform.localScale + wall.transform.localScale) * 0.5f;
			moving.transform.position = moving.transform.position - hitVelocity * dt;
			if (s.x - Mathf.Abs(d.x) < s.z - Mathf.Abs(d.z)) body.velocity.x = -body.velocity.x;
			else body.velocity.z = -body.velocity.z;
			Collision hit = new Collision { relativeVelocity = hitVelocity };
			moving.gameObject.SendMessage("OnCollisionEnter", hit, SendMessageOptions.DontRequireReceiver);
			wall.gameObject.SendMessage("OnCollisionEnter", hit, SendMessageOptions.DontRequireReceiver);
		}
	}
}
