// Stand-in for NGUI's UIScrollView: the panel that scrolls its content; UICenterOnChild moves it and its scroll bar.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
}
