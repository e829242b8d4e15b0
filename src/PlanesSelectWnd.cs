/*
 * Runs the plane selection window. It rebuilds a grid with one item per plane from
 * CtrlPlayerSelect, shows a popup with the required level when a locked plane is picked, and shows
 * a short-lived OK popup. RefreshValues starts the rebuild as a coroutine, so the grid is filled a
 * frame or more after the call returns; it then hides both popups and refreshes the hangar and the
 * plane menu. Clicks go through WndCtrl to the main menu or to level selection, with a click
 * sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlanesSelectWnd : MonoBehaviour 
{
	public UIGrid GridPlanesRoot;
	public GameObject GridPlaneOneItem; // Pref
	
	public UISprite SelectedSprite_0;	
	public UISprite SelectedSprite_1;	
	public UISprite SelectedSprite_2;	
	public UISprite SelectedSprite_3;	
	public UISprite SelectedSprite_4;	
	
	public UISprite LockedSprite_0;	
	public UISprite LockedSprite_1;	
	public UISprite LockedSprite_2;	
	public UISprite LockedSprite_3;	
	public UISprite LockedSprite_4;	
	
	public GameObject PlaneSelectBlockPopup;
	public UILabel PlaneSelectPopupLabelBlocked;
	public GameObject PlaneSelectOKPopup;
	
	
	
	public void ShowPopUP(OnePlaneSelect onPlane) 
	{
		if(PlaneSelectBlockPopup)
		{
			PlaneSelectBlockPopup.SetActive(true);
		}
		
		string allName=onPlane.PlaneNameUI;
		int neededLevelNum = onPlane.NeedLevelPassedForUnlock;
		
		string strPhraseOne = "You can't select";
		// For example, a plane needing level 3 reads "You can't select <name>. Before need be
		// passed level 3".
		string allPhrase = strPhraseOne+" "+allName+". Before need be passed level "+neededLevelNum;		
	
		if(PlaneSelectPopupLabelBlocked)
		{
			PlaneSelectPopupLabelBlocked.text = allPhrase;
		}
		else
		{
			Debug.LogError("!");
		}
	}
	
	private void HidePopup() 
	{
		if(PlaneSelectBlockPopup)
		{
			PlaneSelectBlockPopup.SetActive(false);
		}
	}
	public void OnClickedPopupBlockedOK()
	{
		HidePopup();
	}
	
	private IEnumerator RefreshGrid()
	{
		Debug.Log("PLANES : RefreshGrid");
		
		// Clearing must finish before building; the yield between them lets destroyed children
		// leave the grid before new ones are added.
		yield return StartCoroutine(CleanUpCHilds());
		yield return StartCoroutine(BuldItems());
		
		Debug.Log("PLANES : RefreshGrid FINISHED");
	}
	
	private IEnumerator CleanUpCHilds()
	{
		int count = 0;
		// Old items are deactivated at once and destroyed at the end of the frame.
		foreach(Transform oneChild in GridPlanesRoot.transform)
		{
			oneChild.gameObject.SetActive(false);
			Destroy(oneChild.gameObject);
			count++;
		}
		
		Debug.Log("PlanesSelectWnd : CleanUpCHilds count="+count);
		
		// This one-frame wait lets the deferred Destroy calls complete before BuldItems runs.
		yield return null;
	}
	
	private IEnumerator BuldItems()
	{
		Debug.Log("PlanesSelectWnd:  BuldItems...");
		
		
		// Without CtrlPlayerSelect.Ins the list stays empty, and the grid is left with no items.
		List<OnePlaneSelect> _allPlanes = new List<OnePlaneSelect>();
		if(CtrlPlayerSelect.Ins)
		{
			_allPlanes = CtrlPlayerSelect.Ins.GetAllPlanes();
		}
		
		Debug.Log("PlanesSelectWnd:  BuldItems planes count = "+_allPlanes.Count);

		
		for(int i=0; i<_allPlanes.Count;i++)
		{
			GameObject item = Instantiate(GridPlaneOneItem, Vector3.zero, Quaternion.identity) as GameObject;
			item.SetActive(true);
			
			PlaneSelectOneItemGrid itemPlane = item.transform.GetComponent<PlaneSelectOneItemGrid>();
			if(itemPlane)
			{
				itemPlane.Setup(_allPlanes[i] );
			}
			
			
			GridPlanesRoot.AddChild(item.transform);
			// Scale is reset to one after the item is reparented under the grid.
			item.transform.localScale = Vector3.one;
		}
		
		yield return null;
	}
	
	public void UnmarkAllItems()
	{
		// Only active children are found, since GetComponentsInChildren skips inactive objects by
		// default.
		PlaneSelectOneItemGrid[] planeSelect = transform.GetComponentsInChildren<PlaneSelectOneItemGrid>();
		foreach(PlaneSelectOneItemGrid oneSelect in planeSelect)
		{
			oneSelect.MarkItem(false);
		}
	}	
	
	
	public void OnClickedmainMenu()
	{
		PlaySndOnClick();
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowStartAppWnd();
		}
	}
	
	public void OnClickedPlay()
	{
		PlaySndOnClick();
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowLevelSelectWnd();
		}		
	}
	
	public void ShowOkPopUP()
	{
		if(PlaneSelectOKPopup)
		{
			PlaneSelectOKPopup.SetActive(true);
		}
		StartCoroutine(HideOkPopupCoroutine());
	}
	
	private void HideOkPopup() 
	{
		if(PlaneSelectOKPopup)
		{
			PlaneSelectOKPopup.SetActive(false);
		}
	}	
	
	
	public IEnumerator HideOkPopupCoroutine()
	{
		// The OK popup hides itself 2 seconds after ShowOkPopUP.
		yield return new WaitForSeconds(2.0f);
		HideOkPopup();
	}


	public void RefreshValues()
	{
		StartCoroutine(RefreshGrid());
		
		if(GamePlayLineMessagesCtrl.Instance){GamePlayLineMessagesCtrl.Instance.HideAllForce();}
		
		HidePopup();
		HideOkPopup();
		// HangarPlanesCtrl and PlaneManager are used without a null check, so both must exist when
		// this window refreshes.
		HangarPlanesCtrl.Instance.Refresh();
		PlaneManager.Instance.UpdatePlaneMenu();
		
		if(CamerasCtrl.Instance)
		{
			CamerasCtrl.Instance.SetViewHangar();
		}
	}
	
	private void PlaySndOnClick()
	{
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.PlayButtonMenuClick();
		}
	}
}
