// Stand-in for Unity's LayerMask: a bit set of layers (bit n = layer n), convertible to and from int.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
