// Stand-in for Unity's AsyncOperation: a scene load that finishes in a later frame; a coroutine can wait for it.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
	}
}
