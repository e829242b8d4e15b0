// Stand-in for Unity's WheelCollider: a wheel under a Rigidbody that casts down for the ground (see Physics).
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float steerAngle;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
		internal WheelHit groundHit;
		internal bool grounded;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }

		public bool isGrounded { get { return grounded; } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = grounded ? groundHit : default(WheelHit);
			return grounded;
		}
	}
}
