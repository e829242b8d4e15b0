// Stand-in for Unity's Renderer: a component that draws its object; here only whether it is enabled.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
