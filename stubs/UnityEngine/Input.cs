// Stand-in for Unity's Input: keys, axes, tilt and touches as the host sets them between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];
		static Vector2 mouseDelta;
		static int mouseFrame = -1;

		// the number of the frame a change made now is first seen in
		static int NextFrame => Engine.FrameCount + 1;
		static int ThisFrame => Engine.FrameCount;

		public static Vector3 acceleration { get; set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);

		// "Mouse X"/"Mouse Y" give the host's mouse delta during the next frame only; other axes are 0
		public static float GetAxis(string axisName)
		{
			if (mouseFrame == ThisFrame && axisName == "Mouse X")
				return mouseDelta.x;
			if (mouseFrame == ThisFrame && axisName == "Mouse Y")
				return mouseDelta.y;
			return 0f;
		}

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touches.Length)
				throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}

		// host API
		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
				held.Add(key);
			else
				held.Remove(key);
		}

		public static void SetMouseDelta(float dx, float dy)
		{
			mouseDelta = new Vector2(dx, dy);
			mouseFrame = NextFrame;
		}

		// one finger per position, in order; a finger already down moves there, a new one begins; none lifts all
		public static void SetTouches(params Vector2[] positions)
		{
			var next = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++)
				next[i] = new Touch { position = positions[i] };
			touches = next;
		}

		// host API: nothing held, no axes, no tilt, no touches
		public static void Reset()
		{
			held.Clear();
			touches = new Touch[0];
			mouseDelta = Vector2.zero;
			mouseFrame = -1;
			acceleration = Vector3.zero;
		}
	}
}
