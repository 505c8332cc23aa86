// Stand-in for the Unity engine (UnityEngine): objects, components and messages, only as far as the
// game's scripts use them. Not the real engine: no renderer, no real audio, no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return o != null && o.alive; }

		public static void Destroy(GameObject obj)
		{
			if (!obj) return;
			obj.transform.parent = null;
			// Destruction is immediate here, unlike Unity, which destroys the object only after
			// the current update loop.
			obj.destroyAll();
			Engine.objects.RemoveAll(o => o.destroyed);
		}

		public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>Host-facing: how a scene builder puts a component on an object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>Own component first, then the descendants depth-first; inactive objects are skipped.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			collect(type, found);
			return found.ToArray();
		}

		void collect(Type type, List<Component> found)
		{
			if (!active) return;
			found.AddRange(components.FindAll(type.IsInstanceOfType));
			foreach (Transform child in transform.children) child.gameObject.collect(type, found);
		}

		internal void destroyAll()
		{
			destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.destroyAll();
		}

		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name on every script of the object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour b && Engine.call(b, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Engine.Log("error: SendMessage " + methodName + " has no receiver on " + name);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			foreach (Component c in GetComponentsInChildren(typeof(Transform))) c.gameObject.SendMessage(methodName, null, options);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.active && o.name == name); }

		public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.active && o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return gameObject; } }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.startCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// A parent's scale never scales its children in this stub, unlike Unity, so localScale is
		/// the object's full size in the world.
		/// </summary>
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		/// <summary>World position; moving a transform moves its children by the same offset.</summary>
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 offset = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position = child.position + offset;
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}
}
