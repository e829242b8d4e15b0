// Stand-in for Unity's RaycastHit: what Physics.Raycast hit, where and how far.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
}
