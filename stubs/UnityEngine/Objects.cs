// A plain stand-in for the Unity engine (the host that runs src/), not the engine:
// scene objects, their components and the few components that src/ uses.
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

		/// <summary>False for a missing or destroyed object, as `if (obj)` reads in Unity.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			// Only a GameObject is queued here, and any other Object, such as a component, is left
			// as it is; Unity's Destroy also removes components and assets.
			GameObject g = o as GameObject;
			if (g != null) Engine.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null) g.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast throws for anything but a GameObject; Unity also clones a component
			// together with its GameObject.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The components of type T on the active objects of the scene, in scene order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			// Only the first component of type T on each object is taken here, while Unity returns
			// every one.
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy && g.GetComponent<T>() != null) found.Add(g.GetComponent<T>());
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		/// <summary>Calls the named method on every behaviour of this object, as an animation event does.</summary>
		public void SendMessage(string method)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, method);
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole here, with none of Unity's '/' path lookup.
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		// A copy with its children and components, each renderer with its own materials.
		internal GameObject Copy(Transform parent)
		{
			GameObject g = new GameObject(name);
			g.tag = tag;
			g.activeSelf = activeSelf;
			g.transform.parent = parent;
			g.transform.position = transform.position;
			g.transform.rotation = transform.rotation;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component k = c.Clone();
				k.gameObject = g;
				g.components.Add(k);
			}
			foreach (Transform child in transform)
				child.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	/// <summary>Position is kept relative to the parent, so children move with it.</summary>
	public class Transform : Component, IEnumerable
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position is the parent's position plus the local offset, ignoring the parent's
			// rotation and scale, which Unity applies; rotation is not inherited at all.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}

		public Transform FindChild(string childName)
		{
			foreach (Transform c in children)
				if (c.name == childName) return c;
			return null;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Engine.Routine> routines = new List<Engine.Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { body = routine };
			routines.Add(r);
			Engine.Step(this, r);
		}

		/// <summary>Finds the (private) method of that name and runs it as a coroutine.</summary>
		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
		}

		internal override Component Clone()
		{
			MonoBehaviour m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			m.routines = new List<Engine.Routine>();
			return m;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; offsets.TryGetValue(property, out v); return v; }
		internal Material Copy() { Material m = (Material)MemberwiseClone(); m.offsets = new Dictionary<string, Vector2>(offsets); return m; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Unity's material getter gives this renderer its own copy on first use; here it returns
		/// the shared element, and copies are made only by Clone.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		internal override Component Clone()
		{
			Renderer r = (Renderer)base.Clone();
			r.materials = Array.ConvertAll(materials, m => m.Copy());
			return r;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The bool parameters set so far; clips are not played here.</summary>
		public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
		public void SetBool(string param, bool value) { bools[param] = value; }
		public bool GetBool(string param) { bool v; bools.TryGetValue(param, out v); return v; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public bool isOrthoGraphic { get; set; }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && g.tag == "MainCamera" && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;

		/// <summary>No sound can be played here: the clip is said on standard output.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Say("sound: " + (clip ? clip.name : "(none)"));
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
