// Stand-in for NGUI's UICenterOnChild: moves the scroll view so that one of this object's children sits at the view's centre.
using UnityEngine;

// The view's centre is the origin of the scroll view's parent (the scroll view is the nearest
// UIScrollView at or above this object, else this object itself). Moves are immediate.
public class UICenterOnChild : MonoBehaviour
{
	// Being enabled centres on the active child nearest the view's centre.
	void OnEnable()
	{
		Transform panel = Panel();
		Vector3 centre = Centre(panel);
		Transform nearest = null;
		float best = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			Vector3 d = child.position - centre;
			float dist = d.x * d.x + d.y * d.y;
			if (dist < best) { best = dist; nearest = child; }
		}
		if (nearest != null) CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		Transform panel = Panel();
		Vector3 centre = Centre(panel);
		Vector3 targetPos = target.position;
		Vector3 p = panel.position;
		panel.position = new Vector3(p.x + centre.x - targetPos.x, p.y + centre.y - targetPos.y, p.z);
		// the view's horizontal bar follows: 0 on the first active child, 1 on the last
		UIScrollView view = panel.GetComponent<UIScrollView>();
		if (view == null || view.horizontalScrollBar == null) return;
		int index = 0, count = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			if (child == target) index = count;
			count++;
		}
		view.horizontalScrollBar.value = count > 1 ? (float)index / (count - 1) : 0f;
	}

	Transform Panel()
	{
		for (Transform t = transform; t != null; t = t.parent)
			if (t.GetComponent<UIScrollView>() != null) return t;
		return transform;
	}

	static Vector3 Centre(Transform panel)
	{
		return panel.parent != null ? panel.parent.position : Vector3.zero;
	}
}
