// Stand-in for Unity's Coroutine: a running iterator of a MonoBehaviour; yielding one waits until it ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped, finished;
		internal object waitFor;			// what the last yield returned
		internal long resumeFrame;			// yield null: not before this frame
		internal double resumeTime;			// WaitForSeconds: not before this game time
		internal bool atEndOfFrame;			// WaitForEndOfFrame
		internal Coroutine parent;			// a coroutine waiting on this one
		internal bool Done { get { return stopped || finished; } }
	}
}
