// Stand-in for NGUI's UIScrollView: the panel that scrolls its content; UICenterOnChild moves it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
