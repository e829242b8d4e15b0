// Stand-in for NGUI's NGUITools: AddChild, which instantiates a prefab under a parent.
using UnityEngine;

public static class NGUITools
{
	// The copy is parented under `parent` with its local position, rotation and scale reset.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		if (parent != null) t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}
