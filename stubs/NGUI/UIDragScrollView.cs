// Stand-in for NGUI's UIDragScrollView: names the scroll view that drags on this object would scroll.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
