// Stand-in for Unity's GUITexture: a flat screen image; here only its pixel rectangle.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
