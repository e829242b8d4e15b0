/*
 * Wires a next-page template after creation: page number, page count, lock flags and scroll bar go
 * to its NextPageSwitchDirection, the scroll view goes to its drag component, and the centering
 * component and scroll bar go to its button handler. While ScrollBar is unset,
 * NextPageSwitchDirection.Update returns early, so this must run before the button starts
 * reacting.
 */
using UnityEngine;

public class NextPageTemplateProperties : MonoBehaviour
{
	public NGUI_MenuButtonHandler SelfMenuButtonHandler;
    public NextPageSwitchDirection SelfNextPageSwitchDirection;
    public UIDragScrollView SelfDragScrollView;
	
	public void Set(int SelfPage, int TotalPages, bool IsLocked, bool IsLockedRight, UIScrollBar ScrollBar, UIScrollView ScrollView, UICenterOnChild PageCenterOnChild)
	{
		SelfDragScrollView.scrollView = ScrollView;
        SelfNextPageSwitchDirection.SelfPosition = SelfPage;
        SelfNextPageSwitchDirection.TotalPages = TotalPages;
        SelfNextPageSwitchDirection.ScrollBar = ScrollBar;
		SelfNextPageSwitchDirection.LockPos = IsLocked;
		SelfNextPageSwitchDirection.LockRight = IsLockedRight;
        SelfMenuButtonHandler.PageCenterOnChild = PageCenterOnChild;
        SelfMenuButtonHandler.ScrollBar = ScrollBar;
	}
}
