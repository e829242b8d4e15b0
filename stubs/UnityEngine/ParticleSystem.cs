// Stand-in for Unity's ParticleSystem: only whether it emits.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}
}
