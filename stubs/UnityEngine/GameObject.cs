// Stand-in for Unity's GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isAsset;       // prefab asset or inspector placeholder: not in the scene, never awakened
		internal bool keepOnLoad;    // DontDestroyOnLoad
		internal bool selfActive = true;
		Transform myTransform;

		public string tag = "Untagged";
		public int layer;

		/// <summary>A blank object made up for a missing scene object or asset.</summary>
		public bool isPlaceholder { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.makingAssets > 0;
			myTransform = new Transform();
			Attach(myTransform);
			if (!isAsset) Host.Register(this);
		}

		public Transform transform { get { return myTransform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		// ---- activation ----

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = myTransform; t != null; t = t.parent)
					if (!t.gameObject.selfActive) return false;
				return true;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			List<KeyValuePair<GameObject, bool>> before = Host.ActiveStates(this);
			selfActive = value;
			Host.ActiveChanged(before);
		}

		public void SetActiveRecursively(bool state)
		{
			List<KeyValuePair<GameObject, bool>> before = Host.ActiveStates(this);
			SetSelfRecursive(this, state);
			Host.ActiveChanged(before);
		}

		static void SetSelfRecursive(GameObject go, bool state)
		{
			go.selfActive = state;
			foreach (Transform child in go.myTransform.children) SetSelfRecursive(child.gameObject, state);
		}

		// ---- components ----

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type t = Host.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (need != null && Find(need) == null) AddComponent(need);
			if (componentType == typeof(Transform)) return myTransform;
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent: cannot add " + componentType.Name);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (!isAsset) Host.ComponentAdded(c);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			// A placeholder object answers a missing engine or plug-in component by adding one, a
			// BoxCollider when Collider is asked for, where Unity's GetComponent just returns
			// null.
			if (c == null && isPlaceholder && Host.IsEngineOrPlugin(type))
			{
				Type make = type == typeof(Collider) ? typeof(BoxCollider) : type;
				if (!make.IsAbstract && typeof(Component).IsAssignableFrom(make)) c = AddComponent(make);
			}
			return c;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			if (isPlaceholder)
			{
				Type t = Host.FindType(type);
				if (t != null) return GetComponent(t);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = Find(type);
			if (c != null) return c;
			foreach (Transform child in myTransform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform child in go.myTransform.children) CollectInChildren(child.gameObject, includeInactive, list);
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Host.Message(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- lookups ----

		public static GameObject Find(string name) { return Find(name, true); }

		/// <summary>The object at a bare name or root-relative path; a placeholder is made for it only when make is set.</summary>
		internal static GameObject Find(string name, bool make)
		{
			// Each missing step of the path becomes a placeholder child when make is set, where
			// Unity would return null.
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				Transform t = FindRoot(parts[0]);
				if (t == null) t = make ? Placeholder(parts[0], null) : null;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					Transform next = t.FindDirect(parts[i]);
					t = next != null ? next : make ? Placeholder(parts[i], t) : null;
				}
				return t != null ? t.gameObject : null;
			}
			// Unity's Find returns only active objects, and null when nothing matches, but this
			// stub falls back to the first inactive match and then to a new placeholder.
			GameObject inactive = null;
			foreach (GameObject go in Host.SceneObjects)
				if (go.name == name)
				{
					if (go.activeInHierarchy) return go;
					if (inactive == null) inactive = go;
				}
			return inactive != null ? inactive : make ? Placeholder(name, null).gameObject : null;
		}

		static Transform FindRoot(string name)
		{
			foreach (GameObject go in Host.SceneObjects)
				if (go.transform.parent == null && go.name == name) return go.transform;
			return null;
		}

		internal static Transform Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.isPlaceholder = true;
			if (parent != null)
			{
				go.isAsset = parent.gameObject.isAsset;
				if (go.isAsset) Host.Unregister(go);
				go.transform.SetParentKeepLocal(parent);
			}
			return go.transform;
		}

		/// <summary>
		/// Unity returns null when no active object has the tag and throws for an undefined tag,
		/// but here an inactive match is taken, or else a placeholder named and tagged after the
		/// tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject inactive = null;
			foreach (GameObject go in Host.SceneObjects)
				if (go.tag == tag)
				{
					if (go.activeInHierarchy) return go;
					if (inactive == null) inactive = go;
				}
			if (inactive != null) return inactive;
			GameObject made = Placeholder(tag, null).gameObject;
			made.tag = tag;
			return made;
		}
	}
}
