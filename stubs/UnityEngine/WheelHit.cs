// Stand-in for Unity's WheelHit: what a WheelCollider touches on the ground and the force it takes.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Collider collider;
		public float force;
	}
}
