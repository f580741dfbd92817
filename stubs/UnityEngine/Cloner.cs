// Stand-in for Unity's object cloning behind Object.Instantiate (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Deep copy of an object tree with its components' serialized fields; references inside the tree point at the copies.</summary>
	internal static class Cloner
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (original is Component) source = ((Component)original).gameObject;
			if (source == null)
			{
				// Other Objects get a shallow copy here, so their arrays and lists stay shared
				// with the original. Unity copies their serialized data instead.
				Object copy = (Object)memberwiseClone.Invoke(original, null);
				copy.Renew();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CopyTree(source, null, map, sources);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = place ? position : source.transform.position;
			root.transform.localRotation = place ? rotation : source.transform.rotation;
			foreach (Component from in sources)
			{
				Component to = (Component)map[from];
				foreach (FieldInfo f in CopiedFields(from.GetType()))
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
			foreach (Component from in sources)
				Host.ComponentCopied((Component)map[from]);
			Host.AwakeTree(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.isPlaceholder = source.isPlaceholder;
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) t.SetParentKeepLocal(parent.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed) CopyTree(child.gameObject, go, map, sources);
			return go;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
		}

		/// <summary>Fields copied by Instantiate: engine components keep all their state; scripts their serialized fields.</summary>
		static List<FieldInfo> CopiedFields(Type type)
		{
			if (type.Assembly != typeof(Object).Assembly) return SerializedFields(type);
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) list.Add(f);
			return list;
		}

		static Dictionary<Type, List<FieldInfo>> serializedCache = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>Public (not [NonSerialized]) and [SerializeField] instance fields of the class and its bases, as Unity serializes them.</summary>
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (serializedCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			serializedCache[type] = list;
			return list;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array from = (Array)value;
				// A multi-dimensional array stays shared with the original here. Unity does not
				// serialize such arrays, so its clone keeps the field's initial value.
				if (from.Rank != 1) return value;
				Array to = Array.CreateInstance(type.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(CopyValue(from.GetValue(i), map, depth + 1), i);
				return to;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList to = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) to.Add(CopyValue(item, map, depth + 1));
				return to;
			}
			if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && depth < 8 && type != typeof(string) && IsGameOrEngine(type))
			{
				object to = memberwiseClone.Invoke(value, null);
				foreach (FieldInfo f in SerializedFields(type))
					f.SetValue(to, CopyValue(f.GetValue(value), map, depth + 1));
				return to;
			}
			// Values of other types, such as a public field of a class without [Serializable], are
			// shared by reference here. Unity does not serialize such a field, so its clone keeps
			// the initial value.
			return value;
		}

		static bool IsGameOrEngine(Type type)
		{
			string asm = type.Assembly.GetName().Name;
			return asm == "Assembly-CSharp" || asm == "Plugins" || asm == "UnityEngine";
		}
	}
}
