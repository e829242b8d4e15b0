// Stand-in for Unity's TextMesh: 3D text in the world, its string and colour.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
