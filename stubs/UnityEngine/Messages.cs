// Stand-in for Unity's message dispatch: finds a script method by name through reflection (any access level) and calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

		/// Calls the method if the component has it; true when it had one. A returned IEnumerator runs as a coroutine.
		internal static bool Call(Component c, string name, object arg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				bool fits = ps.Length == 0 ? arg == null : (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg));
				if (fits) { pick = m; break; }
			}
			if (pick == null) pick = ms[0];
			ParameterInfo[] pars = pick.GetParameters();
			object[] args = pars.Length == 0 ? null : new object[] { Arg(pars[0].ParameterType, arg) };
			try
			{
				object result = pick.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				MonoBehaviour mb = c as MonoBehaviour;
				if (routine != null && mb != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Engine.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Engine.LogException(e); }
			return true;
		}

		static object Arg(Type type, object arg)
		{
			if (arg != null && type.IsInstanceOfType(arg)) return arg;
			if (arg != null && type.IsPrimitive && arg is IConvertible) return Convert.ChangeType(arg, type);
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		/// SendMessage and the engine's events: every enabled behaviour of an active scene object (and plain components).
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.InScene || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				Behaviour b = c as Behaviour;
				// Disabled behaviours are skipped here for every message, while Unity still sends
				// trigger events such as OnTriggerEnter to disabled MonoBehaviours.
				if (b != null && !b.enabled) continue;
				if (Call(c, name, arg)) any = true;
			}
			return any;
		}
	}
}
