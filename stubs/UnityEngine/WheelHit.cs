// Stand-in for Unity's WheelHit: where a WheelCollider touches the ground and the force it takes.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point;
		public float force;
	}
}
