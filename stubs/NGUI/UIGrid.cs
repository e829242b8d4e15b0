// Stand-in for NGUI's UIGrid: lays its children out in cells, left to right, wrapping after maxPerLine.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;	// 0: one row

	// Parents the item under the grid and puts it in the cell after the active children already there.
	public void AddChild(Transform trans)
	{
		int index = 0;
		foreach (Transform child in transform)
			if (child != trans && child.gameObject.activeSelf) index++;
		trans.parent = transform;
		trans.localPosition = CellPosition(index);
	}

	Vector3 CellPosition(int index)
	{
		int column = maxPerLine > 0 ? index % maxPerLine : index;
		int row = maxPerLine > 0 ? index / maxPerLine : 0;
		return new Vector3(column * cellWidth, -row * cellHeight, 0f);
	}
}
