// Stand-in for Unity's TextMesh: 3D text in the world, its string.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
