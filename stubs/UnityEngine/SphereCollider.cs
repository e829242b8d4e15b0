// Stand-in for Unity's SphereCollider: a sphere of radius around centre, treated as its box.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }
	}
}
