// Stand-in for the Unity player loop: the host's API to build scenes and prefabs, run frames and reset the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();		// every live GameObject, in creation order
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<PendingLoad> loads = new List<PendingLoad>();
		static readonly List<Behaviour> startQueue = new List<Behaviour>();		// woken, Start not called yet
		static int building;		// > 0 while a builder runs: nothing wakes
		static double fixedAccum;

		public static int FrameCount { get; private set; }

		// ---- host API ---------------------------------------------------------------------------------

		/// Destroys every object (scene and assets) without messages, forgets scenes, restarts time.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Obliterate(go);
			objects.Clear();
			scenes.Clear();
			destroyQueue.Clear();
			loads.Clear();
			startQueue.Clear();
			building = 0;
			fixedAccum = 0;
			FrameCount = 0;
			Coroutines.Reset();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			AudioListener.Reset();
			Debug.Reset();
		}

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// Loads a scene at once, as LoadLevel: the scene objects go, then the scene is built and woken.
		public static void LoadScene(int index) { Load(index, false); }

		/// Runs build with waking deferred, then wakes what it made (Awake and OnEnable in creation order).
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) WakeAll();
		}

		/// A new asset root: it and everything under it sit outside the scene until instantiated.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.assetRoot = true;
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects
		{
			get { foreach (GameObject go in objects.ToArray()) if (go.InScene) yield return go; }
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < n; i++) Frame();
		}

		/// One frame of 1/60 s: scene loads asked before, fixed steps (FixedUpdate, physics), Start, Update,
		/// coroutines, end of frame (WaitForEndOfFrame, then destroys).
		public static void Frame()
		{
			FrameCount++;
			Time.timeD += Time.FrameSeconds * Time.timeScale;
			RunLoads();
			if (Time.timeScale > 0f)
			{
				fixedAccum += Time.FrameSeconds;
				while (fixedAccum >= Time.FixedSeconds - 1e-9)
				{
					fixedAccum -= Time.FixedSeconds;
					RunStarts();
					Time.inFixedStep = true;
					try
					{
						Broadcast("FixedUpdate");
						Physics.Step(Time.fixedDeltaTime);
					}
					finally { Time.inFixedStep = false; }
				}
			}
			RunStarts();
			Broadcast("Update");
			Coroutines.Run(false);
			Coroutines.Run(true);
			RunDestroys();
		}

		// ---- internals: registry and waking -----------------------------------------------------------

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> ActiveSceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy) yield return go;
		}

		internal static void LogException(Exception e) { Debug.LogException(e); }

		static void WakeAll()
		{
			foreach (GameObject go in objects.ToArray()) SyncOwn(go);
		}

		/// Brings the messages of a GameObject and its children in line with their state (Awake, OnEnable, OnDisable).
		internal static void Sync(GameObject go)
		{
			if (building > 0 || go.destroyed) return;
			SyncOwn(go);
			foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
		}
		internal static void Sync(Component c)
		{
			if (building > 0 || c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null) SyncBehaviour(b);
		}
		/// Wakes the object's own components (not its children), unless a builder runs.
		internal static void Wake(GameObject go)
		{
			if (building == 0 && !go.destroyed) SyncOwn(go);
		}
		static void SyncOwn(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null) SyncBehaviour(b);
			}
		}
		static void SyncBehaviour(Behaviour b)
		{
			if (b.destroyed) return;
			GameObject go = b.gameObject;
			if (!go.InScene || !go.activeInHierarchy)
			{
				if (b.live) { b.live = false; Messages.Call(b, "OnDisable", null); }
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null) Coroutines.StopAll(mb);
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake", null);
				if (b.destroyed || !go.InScene || !go.activeInHierarchy) return;
			}
			bool want = b.enabled;
			if (want && !b.live)
			{
				b.live = true;
				if (!b.started && !b.startQueued) { b.startQueued = true; startQueue.Add(b); }
				Messages.Call(b, "OnEnable", null);
			}
			else if (!want && b.live) { b.live = false; Messages.Call(b, "OnDisable", null); }
		}

		/// Start for every woken, enabled behaviour that has not started yet (one not enabled now waits to be enabled).
		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				Behaviour[] due = startQueue.ToArray();
				startQueue.Clear();
				foreach (Behaviour b in due)
				{
					b.startQueued = false;
					if (b.started || b.destroyed || !b.live) continue;
					b.started = true;
					Messages.Call(b, "Start", null);
				}
			}
		}

		/// Update, FixedUpdate: every started, enabled behaviour of an active scene object.
		static void Broadcast(string name)
		{
			// lists only grow during a frame's phases (destroys wait for the end of the frame)
			for (int i = 0, n = objects.Count; i < n; i++)
			{
				GameObject go = objects[i];
				if (go.destroyed) continue;
				for (int j = 0, m = go.components.Count; j < m; j++)
				{
					Behaviour b = go.components[j] as Behaviour;
					if (b == null || !b.started || !b.live || b.destroyed || !Messages.Has(b, name)) continue;
					Messages.Call(b, name, null);
				}
			}
		}

		// ---- destroying ---------------------------------------------------------------------------------

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 16 && destroyQueue.Count > 0; pass++)
			{
				Object[] due = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in due) DestroyNow(o);
			}
			objects.RemoveAll(go => go.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			Component c = obj as Component;
			if (c == null) { obj.destroyed = true; return; }
			if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			Behaviour b = c as Behaviour;
			if (b != null) Retire(b);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Subtree(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour && !c.destroyed) Retire((Behaviour)c);
			Transform t = go.transform;
			if (!ReferenceEquals(t.parentT, null)) { t.parentT.children.Remove(t); t.parentT = null; }
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
		}
		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.children) Subtree(c.gameObject, list);
		}

		/// OnDisable (if enabled), OnDestroy (if it woke), its coroutines stopped.
		static void Retire(Behaviour b)
		{
			if (b.live) { b.live = false; Messages.Call(b, "OnDisable", null); }
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null) Coroutines.StopAll(mb);
			if (b.awoken) Messages.Call(b, "OnDestroy", null);
		}

		static void Obliterate(GameObject go)
		{
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
		}

		// ---- scenes -------------------------------------------------------------------------------------

		internal static AsyncOperation QueueLoad(int index, bool add)
		{
			if (!scenes.ContainsKey(index))
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been registered.");
				return null;
			}
			PendingLoad load = new PendingLoad { index = index, additive = add, op = new AsyncOperation() };
			loads.Add(load);
			return load.op;
		}

		static void RunLoads()
		{
			PendingLoad[] due = loads.ToArray();
			loads.Clear();
			foreach (PendingLoad load in due)
			{
				Load(load.index, load.additive);
				load.op.done = true;
			}
		}

		class PendingLoad { public int index; public bool additive; public AsyncOperation op; }

		static void Load(int index, bool add)
		{
			Action build;
			if (!scenes.TryGetValue(index, out build))
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been registered.");
				return;
			}
			if (!add)
				foreach (GameObject go in objects.ToArray())
					if (go.InScene && ReferenceEquals(go.transform.parentT, null)) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			Build(build);
		}
	}
}
