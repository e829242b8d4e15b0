// Stand-in for Unity's WheelFrictionCurve: the friction settings of a WheelCollider (kept, not simulated).
namespace UnityEngine
{
	public struct WheelFrictionCurve
	{
		public float stiffness;
	}
}
