// Stand-in for Unity's player loop: the frame loop and scene bookkeeping that the engine does (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Drives the engine stand-in: the start builds levels through LevelBuilder and runs frames with Step/Run.</summary>
	public static class Host
	{
		/// <summary>Set by the start: builds level n (the scene objects and their references).</summary>
		public static Action<int> LevelBuilder;

		/// <summary>Set by Application.Quit (the quit is done at the end of the frame) and by Quit.</summary>
		public static bool QuitRequested;
		static bool quitDone;

		static string dataFolder;

		public static string ResourcesFolder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static string DataFolder
		{
			get { return dataFolder ?? Environment.GetEnvironmentVariable("KTB_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data"); }
			set { dataFolder = value; }
		}

		internal static int makingAssets;   // > 0 while GameObjects made are assets (prefabs, inspector placeholders)
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static List<Object> destroyQueue = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingOperation;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		/// <summary>The live (not destroyed) scene GameObjects, children included.</summary>
		internal static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed) yield return go;
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Unregister(GameObject go) { objects.Remove(go); }

		// ---------------- start API ----------------

		/// <summary>Resets the engine (objects, time, PlayerPrefs reloaded from disk) and builds level n.</summary>
		public static void Boot(int level)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingLevel = -1;
			pendingOperation = null;
			QuitRequested = false;
			quitDone = false;
			Time.Reset();
			PlayerPrefs.Reload();
			Resources.ClearCache();
			Input.Reset();
			Physics.Reset();
			Random.seed = 1;
			BuildLevel(level);
		}

		/// <summary>One frame of 1/60 s (× Time.timeScale of game time).</summary>
		public static void Step()
		{
			Time.frames++;
			// Every frame adds the same game time, unlike Unity, where a frame's length follows
			// the real time it took.
			Time.timeD += Time.FrameSeconds * Time.timeScale;

			RunStarts();
			while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6)
			{
				Time.fixedTimeD += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					CallAll("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
				finally { Time.inFixedStep = false; }
			}
			RunStarts();
			CallAll("Update");
			RunCoroutines();
			RunInvokes();
			CallAll("LateUpdate");
			ProcessDestroys();
			if (pendingLevel >= 0 && (pendingOperation == null || Time.frames > pendingOperation.startFrame))
				LoadLevelNow();
			Input.EndFrame();
			if (QuitRequested) Quit();
		}

		/// <summary>Steps frames for that many seconds (60 frames a second).</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		/// <summary>The physics engine's report that a touched b: trigger or collision enter on both sides (a collision stops a moving body).</summary>
		public static void ReportContact(GameObject a, GameObject b)
		{
			if (Object.IsNull(a) || Object.IsNull(b)) return;
			Collider ca = (Collider)a.Find(typeof(Collider));
			Collider cb = (Collider)b.Find(typeof(Collider));
			if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
			{
				Message(a, "OnTriggerEnter", cb);
				Message(b, "OnTriggerEnter", ca);
			}
			else
			{
				Collision ab = Physics.MakeCollision(a, b);
				Collision ba = Physics.MakeCollision(b, a);
				// The plainest collision response, as the solver's comes before the scripts hear of it: a moving body stops.
				foreach (Rigidbody body in new Rigidbody[] { ba.rigidbody, ab.rigidbody })
					if (body != null && !body.isKinematic && (body.velocity != Vector3.zero || body.angularVelocity != Vector3.zero)) body.Stop();
				Message(a, "OnCollisionEnter", ab);
				Message(b, "OnCollisionEnter", ba);
			}
		}

		/// <summary>The scene object at a name or root-relative path, or null: the start's lookup, which makes up nothing.</summary>
		public static GameObject Find(string path) { return GameObject.Find(path, false); }

		/// <summary>The app ends as Unity ends it: OnApplicationQuit to every script, then every object is destroyed.</summary>
		public static void Quit()
		{
			if (quitDone) return;
			quitDone = QuitRequested = true;
			MessageAll("OnApplicationQuit", null);
			foreach (GameObject go in SceneObjects)
				if (go.transform.parent == null) DestroyNow(go);
			ProcessDestroys();
		}

		/// <summary>OnApplicationPause(paused) to every script.</summary>
		public static void Pause(bool paused) { MessageAll("OnApplicationPause", paused); }

		static void MessageAll(string method, object arg)
		{
			foreach (GameObject go in SceneObjects) Message(go, method, arg);
		}

		// ---------------- levels ----------------

		internal static void RequestLevel(int level, AsyncOperation op)
		{
			pendingLevel = level;
			pendingOperation = op;
		}

		static void LoadLevelNow()
		{
			int level = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = -1;
			pendingOperation = null;
			foreach (GameObject go in SceneObjects)
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			ProcessDestroys();
			if (op != null) op.done = true;
			BuildLevel(level);
		}

		static void BuildLevel(int level)
		{
			Application.loadedLevelValue = level;
			if (LevelBuilder != null) LevelBuilder(level);
		}

		// ---------------- lifecycle ----------------

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (c.gameObject.activeInHierarchy) Awaken(mb);
		}

		internal static void ComponentCopied(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.isAsset) behaviours.Add(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			pendingStart.Add(mb);
			Call(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
		}

		/// <summary>Awakes a copied tree after Instantiate (all objects first exist, then Awake runs).</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			Activated(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>Whether each object of the tree is active in hierarchy, parents first (taken before a change).</summary>
		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
			if (root.isAsset) return list;
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
			return list;
		}

		/// <summary>After a change of active states: Awake/OnEnable where an object became active, OnDisable and
		/// stopped coroutines where it became inactive.</summary>
		internal static void ActiveChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (KeyValuePair<GameObject, bool> entry in before)
			{
				GameObject go = entry.Key;
				if (go.destroyed || go.activeInHierarchy == entry.Value) continue;
				if (go.activeInHierarchy) Activated(go);
				else Deactivated(go);
			}
		}

		static void Activated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
				if (!mb.awoken) Awaken(mb);
				else if (mb.enabled) Call(mb, "OnEnable", null);
			}
		}

		static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.awoken) continue;
				StopCoroutines(mb, null);
				if (mb.enabled) Call(mb, "OnDisable", null);
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject == null || mb.gameObject.isAsset || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		static void RunStarts()
		{
			while (true)
			{
				List<MonoBehaviour> ready = pendingStart.FindAll(mb => mb.destroyed || (mb.enabled && mb.gameObject.activeInHierarchy));
				if (ready.Count == 0) return;
				HashSet<MonoBehaviour> set = new HashSet<MonoBehaviour>(ready);
				pendingStart.RemoveAll(set.Contains);
				foreach (MonoBehaviour mb in ready)
				{
					if (mb.destroyed) continue;
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, method, null);
		}

		// ---------------- messages ----------------

		static Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>The most-derived instance method of that name (any access) with at most one parameter, or null.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length) found = m;
					}
			byName[name] = found;
			return found;
		}

		/// <summary>Calls a message method on one component; exceptions are printed as Unity does. False when it has none.</summary>
		internal static bool Call(Component target, string method, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
				MonoBehaviour mb = target as MonoBehaviour;
				if (result is IEnumerator && mb != null) StartCoroutine(mb, (IEnumerator)result, null);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		/// <summary>SendMessage: to every script (MonoBehaviour, enabled or not) of an active scene object.</summary>
		internal static bool Message(GameObject go, string method, object arg)
		{
			if (go.destroyed || go.isAsset || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c is MonoBehaviour) received |= Call(c, method, arg);
			return received;
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains(" System.Reflection.") && !line.Contains("InvokeStub_") && !line.Contains(" UnityEngine.Host."))
					Console.Out.WriteLine(line.TrimEnd());
		}

		// ---------------- coroutines and Invoke ----------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.gameObject.isAsset || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			StepCoroutine(co);
			return co;
		}

		static void StepCoroutine(Coroutine co)
		{
			co.lastFrame = Time.frames;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { co.finished = true; return; }
			object w = co.routine.Current;
			if (w is IEnumerator)
			{
				w = StartCoroutine(co.owner, (IEnumerator)w, null);
			}
			if (w is WaitForSeconds) co.resumeAt = Time.timeD + ((WaitForSeconds)w).seconds;
			co.waitFor = w;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.finished) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.finished = true; continue; }
				if (co.lastFrame == Time.frames || !co.Ready()) continue;
				StepCoroutine(co);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.finished = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.at = Time.timeD + time;
			invokes.Add(e);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (Time.timeD < e.at) continue;
				invokes.Remove(e);
				Call(e.owner, e.method, null);
			}
		}

		// ---------------- destroying ----------------

		internal static void QueueDestroy(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (obj is Component) go = ((Component)obj).gameObject;
			if (go != null && go.isAsset)
			{
				if (!go.isPlaceholder) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			pendingStart.RemoveAll(b => b.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				Transform parent = go.transform.parent;
				DestroyTree(go);
				if (parent != null) parent.children.Remove(go.transform);
			}
			else if (comp != null)
			{
				DestroyComponent(comp);
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
				StopCoroutines(mb, null);
				Call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// ---------------- types ----------------

		static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		/// <summary>A class by name, searched in Assembly-CSharp, Plugins and UnityEngine (then any loaded assembly).</summary>
		internal static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			string[] order = { "Assembly-CSharp", "Plugins", "UnityEngine" };
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			foreach (string wanted in order)
				try { assemblies.Add(Assembly.Load(wanted)); } catch (Exception) { }
			foreach (string wanted in order)
				foreach (Assembly a in assemblies)
					if (found == null && a.GetName().Name == wanted) found = FindIn(a, name);
			foreach (Assembly a in assemblies)
				if (found == null && !a.IsDynamic && Array.IndexOf(order, a.GetName().Name) < 0 && !a.GetName().Name.StartsWith("System")) found = FindIn(a, name);
			if (found != null) typeCache[name] = found;
			return found;
		}

		static Type FindIn(Assembly a, string name)
		{
			Type t = a.GetType(name, false);
			if (t != null) return t;
			Type[] types;
			try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
			foreach (Type candidate in types)
				if (candidate != null && candidate.Name == name) return candidate;
			return null;
		}

		/// <summary>True for engine and plug-in types (assemblies UnityEngine and Plugins).</summary>
		internal static bool IsEngineOrPlugin(Type type)
		{
			string asm = type.Assembly.GetName().Name;
			return asm == "UnityEngine" || asm == "Plugins";
		}

		// ---------------- inspector placeholders ----------------

		/// <summary>Unity's serializer never leaves inspector references null: fills the tree's null public/[SerializeField]
		/// arrays with empty arrays and null engine/plug-in Object references with blank placeholders.</summary>
		public static void FillInspectorPlaceholders(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
				foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
				{
					if (f.GetValue(c) != null) continue;
					// An engine component's link to another object (a joint's connectedBody) means "none" when null: kept.
					bool link = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
					if (link && c.GetType().Assembly == typeof(Host).Assembly) continue;
					object blank = BlankFor(f.FieldType, f.Name);
					if (blank != null) f.SetValue(c, blank);
				}
		}

		static object BlankFor(Type type, string name)
		{
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (!typeof(Object).IsAssignableFrom(type) || !IsEngineOrPlugin(type) || type.IsAbstract && type != typeof(Component)) return null;
			return BlankAsset(type, name);
		}

		/// <summary>A blank asset of the type: a placeholder GameObject outside the scene (with the component for a
		/// Component type), or a blank instance of an asset type.</summary>
		internal static Object BlankAsset(Type type, string name)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				makingAssets++;
				try
				{
					GameObject go = new GameObject(name);
					go.isPlaceholder = true;
					if (type == typeof(GameObject)) return go;
					if (type == typeof(Transform) || type == typeof(Component)) return go.transform;
					return go.AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type);
				}
				finally { makingAssets--; }
			}
			if (type.IsAbstract) return null;
			Object asset;
			try { asset = (Object)Activator.CreateInstance(type); }
			catch (Exception) { return null; }
			asset.name = name;
			return asset;
		}
	}
}
