// Stand-in for Unity's RaycastHit: what Physics.Raycast hit and how far.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}
}
