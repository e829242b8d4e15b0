// Stand-in for NGUI's UIWidget: a rectangle on the interface with colour, depth and size (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	// The colour's alpha, as TweenAlpha sets it.
	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}
