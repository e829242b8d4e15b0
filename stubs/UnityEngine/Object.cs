// Stand-in for Unity's Object: name, Unity null semantics (a destroyed object == null), Instantiate, Destroy.

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;		// gone: compares equal to null
		static long lastId;
		internal readonly long id = ++lastId;

		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Equals is plain identity here, while in Unity a destroyed object also Equals null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return (destroyed ? "null" : name) + " (" + GetType().Name + ")"; }

		// ---- Instantiate -------------------------------------------------------------------------

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}

		// ---- Destroy -----------------------------------------------------------------------------

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj);
		}
	}
}
