// Stand-in for Unity's Camera: a full-screen view from its transform, with a real perspective or orthographic projection.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;			// vertical, degrees
		public bool orthographic;
		public float orthographicSize = 5f;		// half the view height in world units

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		// Screen pixels from the bottom left; z is the distance in front of the camera along its forward axis.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float ndcX = p.x / (halfH * aspect), ndcY = p.y / halfH;
			return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, p.z);
		}
	}
}
