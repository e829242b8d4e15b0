using UnityEngine;

/// <summary>
/// A menu button. A page button centres the pages on RequestedPageTransform; any other runs its
/// ButtonType through EventManager.
/// </summary>
public class NGUI_MenuButtonHandler : MonoBehaviour
{
	public EventManager.ButtonType ButtonType;
	public int AdditionalParam;

	// set by NextPageTemplateProperties and NextPageSwitchDirection
	public Transform RequestedPageTransform;
	public UICenterOnChild PageCenterOnChild;
	public UIScrollBar ScrollBar;

	void OnClick()
	{
		if(RequestedPageTransform)
		{
			if(PageCenterOnChild)
				PageCenterOnChild.CenterOn(RequestedPageTransform);
			else
				Debug.LogError("NGUI_MenuButtonHandler : PageCenterOnChild == null");
			return;
		}

		if(EventManager.Instance)
			EventManager.Instance.RunEvent(ButtonType, AdditionalParam);
		else
			Debug.LogError("EventManager.Instance == null");
	}
}
