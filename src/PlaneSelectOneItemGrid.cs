/*
 * Shows one cell of the plane selection grid. Setup fills the cell from a OnePlaneSelect: the lock
 * overlay from GetIsLocked, the preview sprite, the name, and the mark when the plane is the
 * selector's current one. Clicking a locked cell opens the window's popup for that plane. Clicking
 * an unlocked cell makes the plane current and saved, unmarks every cell, marks this one, shows
 * the confirmation popup and refreshes the hangar model.
 */
using UnityEngine;

public class PlaneSelectOneItemGrid : MonoBehaviour 
{

	public UISprite PlaneLockedSprite;
	public UISprite PlanePreviewSprite;
	public UISprite MarkedSprite;

	public UILabel NameInUILabel;

	OnePlaneSelect PlaneInItem;
		
	/// <summary>
	/// Cached by Setup, and OnItemClick branches on it, so a change in lock state is seen only
	/// after Setup runs again.
	/// </summary>
	bool locked=true;
	bool selected=false;

	public void SetMarked(bool val)
	{
		if(MarkedSprite)
			MarkedSprite.gameObject.SetActive(val);
	}

	public void Setup(OnePlaneSelect plane)
	{
		if(!plane)
			{
				Debug.LogError("plane == null");
				return;
			}

		RefreshLock(plane);
		RefreshPreviewSprite(plane);
		RefreshNameInUI(plane);
		RefreshSelected(plane);

		// Assigned last, so a null plane returns early and leaves the cell's earlier plane in
		// place.
		PlaneInItem = plane;
	}


	void RefreshLock(OnePlaneSelect plane)
	{
		// Stays locked when no CtrlPlayerSelect exists.
		bool LockVal = true;

		if(CtrlPlayerSelect.Ins)
			LockVal = CtrlPlayerSelect.Ins.GetIsLocked(plane);
		else
			Debug.LogError("!");

		if(PlaneLockedSprite)
		PlaneLockedSprite.gameObject.SetActive(LockVal);

		locked = LockVal;
	}

	void RefreshPreviewSprite(OnePlaneSelect plane)
	{
		if(PlanePreviewSprite)
			PlanePreviewSprite.spriteName=plane.PreviewSpriteName;
	}

	void RefreshNameInUI(OnePlaneSelect plane)
	{
		if(NameInUILabel)
			NameInUILabel.text=plane.PlaneNameUI;
	}

	void RefreshSelected(OnePlaneSelect plane)
	{
		OnePlaneSelect current = CtrlPlayerSelect.Ins.GetCurrent();

		  
		// This is a reference comparison, so the cell is marked only when it holds the same object
		// as the selector's current plane.
		if(current == plane)
		{
			selected=true;
			MarkItem(true);
		}
		else
		{
			MarkItem(false);
			selected=false;
		}
	}


	public void MarkItem(bool b)
	{
		if(MarkedSprite)
			MarkedSprite.gameObject.SetActive(b);
		else
			Debug.LogError("MarkedSprite == null");
	}


	public void  OnItemClick()
	{
		Debug.Log("OnItemClick : clicked plane select"+PlaneInItem.PlaneNameID+"  locked = "+locked);

		PlaySndOnClick();

		if(locked)//locked
       {

			WndCtrl.Instance.PlanesSelectWnd.ShowPopUP(PlaneInItem);
			return;
		}

		//select it
		CtrlPlayerSelect.Ins.OnPlaneSelect(PlaneInItem);
		//unmark all others
		WndCtrl.Instance.PlanesSelectWnd.UnmarkAllItems();
		// Comes after UnmarkAllItems so that this cell ends up as the only one marked.
		SetMarked(true);

		//show popup ok
		WndCtrl.Instance.PlanesSelectWnd.ShowOkPopUP();

		//instanced plane refresh
		HangarPlanesCtrl.Instance.Refresh();

	}

	void PlaySndOnClick()
	{
		if(CtrlSnd.Instance)
		CtrlSnd.Instance.PlayButtonMenuClick();
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
