// Stand-in for Unity's coroutine scheduler: runs the coroutines of MonoBehaviours by frame, time, end of frame and nested waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal static bool inEndOfFrame;

		internal static void Reset() { running.Clear(); inEndOfFrame = false; }

		/// <summary>
		/// Nothing here checks the owner's state. Unity refuses to start a coroutine whose
		/// GameObject is inactive and logs an error instead.
		/// </summary>
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner)) c.stopped = true;
		}

		static void Step(Coroutine c)
		{
			c.waitFor = null;
			c.atEndOfFrame = false;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); more = false; }
			if (c.stopped) return;
			if (!more) { Finish(c); return; }
			object y = c.routine.Current;
			c.resumeFrame = Engine.FrameCount + 1;
			c.resumeTime = 0;
			if (y is IEnumerator) y = Start(c.owner, (IEnumerator)y);
			if (y is WaitForSeconds) c.resumeTime = Time.timeD + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame)
			{
				c.atEndOfFrame = true;
				if (!inEndOfFrame) c.resumeFrame = Engine.FrameCount;
			}
			else if (y is Coroutine)
			{
				Coroutine child = (Coroutine)y;
				if (!child.Done) { child.parent = c; c.waitFor = child; }
			}
			else if (y is AsyncOperation) c.waitFor = y;
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			Coroutine p = c.parent;
			if (p != null && !p.Done && ReferenceEquals(p.waitFor, c) && OwnerOk(p)) Step(p);
		}

		static bool OwnerOk(Coroutine c)
		{
			MonoBehaviour o = c.owner;
			if (o.destroyed || !o.gameObject.activeInHierarchy) { c.stopped = true; return false; }
			return true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).Done;
			if (c.waitFor is AsyncOperation) return ((AsyncOperation)c.waitFor).done;
			return Engine.FrameCount >= c.resumeFrame && Time.timeD >= c.resumeTime - 1e-6;
		}

		/// Resumes the coroutines that are due; endOfFrame picks those waiting for the end of the frame.
		internal static void Run(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine c in running.ToArray())
			{
				if (c.Done || c.atEndOfFrame != endOfFrame || !Ready(c)) continue;
				if (OwnerOk(c)) Step(c);
			}
			running.RemoveAll(c => c.Done);
			inEndOfFrame = false;
		}
	}
}
