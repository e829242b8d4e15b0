// Stand-in for Unity's Instantiate copy: clones a GameObject hierarchy and copies each component field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050	// [Serializable] / [NonSerialized] are read as Unity reads them, not for formatters

namespace UnityEngine
{
	/// <summary>
	/// Cloner only approximates Unity's Instantiate: the two differences below change what a clone
	/// holds.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object Keep = new object();		// "leave the constructor's value"

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = Copy(src, null, map, pairs, made);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			root.transform.position = place ? position : src.transform.position;
			root.transform.rotation = place ? rotation : src.transform.rotation;
			foreach (GameObject go in made) Engine.Wake(go);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name);
			made.Add(go);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			go.transform.CopyLocal(src.transform);
			if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.ToArray())
			{
				if (c.destroyed || c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children.ToArray())
				Copy(child.gameObject, go.transform, map, pairs, made);
			return go;
		}

		/// Fields of the script classes (and Behaviour.enabled); the engine's own bookkeeping stays fresh.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Every instance field not marked [NonSerialized] is copied, private and readonly ones
			// included. Unity's Instantiate copies only the fields it serializes: public fields or
			// ones marked [SerializeField], never readonly. So a private field gets the original's
			// value here but keeps its constructor value in Unity.
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (t == typeof(Behaviour) && f.Name != "enabledFlag") continue;
					object v = CopyValue(f.GetValue(src), map);
					if (!ReferenceEquals(v, Keep)) f.SetValue(dst, v);
				}
		}

		/// Unity objects inside the copy are re-pointed, others kept; arrays, lists and [Serializable] script
		/// classes are copied deeply; other reference types (dictionaries, delegates...) keep the constructor's value.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (t.IsValueType)
			{
				if (IsLibrary(t)) return v;
				object box = RuntimeHelpers.GetUninitializedObject(t);
				CopyAll(v, box, map);
				return box;
			}
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (t.IsArray && t.GetArrayRank() > 1) return ((Array)v).Clone();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Element(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object e in (IList)v) copy.Add(Element(e, map));
				return copy;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !IsLibrary(t) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				// Through the map, two fields sharing one [Serializable] object end up sharing one
				// copy. Unity serializes such objects by value unless they are marked
				// [SerializeReference], so in Unity each field gets its own copy.
				map[v] = copy;
				CopyAll(v, copy, map);
				return copy;
			}
			return Keep;
		}

		static object Element(object e, Dictionary<object, object> map)
		{
			object c = CopyValue(e, map);
			return ReferenceEquals(c, Keep) ? e : c;
		}

		static void CopyAll(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					object v = CopyValue(f.GetValue(src), map);
					f.SetValue(dst, ReferenceEquals(v, Keep) ? f.GetValue(src) : v);
				}
		}

		static bool IsLibrary(Type t)
		{
			string ns = t.Namespace ?? "";
			return ns == "System" || ns.StartsWith("System.") || ns == "UnityEngine";
		}
	}
}
