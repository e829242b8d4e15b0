// Stand-in for Unity's LineRenderer: keeps the points of a drawn line.
using System;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];

		public int positionCount => points.Length;

		public void SetVertexCount(int count) => Array.Resize(ref points, Math.Max(0, count));

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Length)
				throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
			points[index] = position;
		}

		public void SetWidth(float start, float end) { }
	}
}
