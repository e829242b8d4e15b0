// Stand-in for Unity's LineRenderer: keeps the points and widths of a drawn line.
using System;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;

		public int positionCount => points.Length;

		public void SetVertexCount(int count) => Array.Resize(ref points, Math.Max(0, count));

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Length)
				throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
			points[index] = position;
		}

		public Vector3 GetPosition(int index) => points[index];

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}
}
