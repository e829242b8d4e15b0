/*
 * Lets the player choose tilt or joystick controls, storing the choice in GameData as 2 for tilt
 * and 1 for joystick and showing one check mark for it. Outside pause, a click shows a saved popup
 * for popupTimeSecs and then closes the settings window; during pause the window closes at once.
 */
using UnityEngine;
using System.Collections;

public class SettingsControlsWnd : MonoBehaviour 
{
	public UISprite MarkedTilt;
	public UISprite MarkedJoystick;
	public GameObject PopupSavedOk;

	public float popupTimeSecs = 3.0f;
	
	
	IEnumerator ShowPopupOk()
	{
		Debug.Log("ShowPopupOk");
		
		if(PopupSavedOk==null)
		{
			Debug.LogError("popup == null");
			yield return null;
		}
		
		PopupSavedOk.SetActive(true);
		
		
		// The window closes only after the popup time, 3 seconds by default.
		yield return new WaitForSeconds(popupTimeSecs);
		PopupSavedOk.SetActive(false);		
		
		HideMe();
	}
	
	
	public void RefreshValues()
	{
		int controlsVal = 0;
		
		if(GameData.Instance)
		{
			controlsVal = GameData.Instance.GetControls();
		}
		
		// A stored 1 marks joystick and any other value marks tilt; 0, which is also the value
		// used when GameData is missing, then clears both marks, so no choice is shown.
		if(controlsVal == 1)
		{
			MarkJoystick();
		}else
		{
			MarkTilt();
		}
		

		if(controlsVal == 0)
		{
			if(MarkedTilt)
			{
				MarkedTilt.gameObject.SetActive(false);
			}
			if(MarkedJoystick)
			{
				MarkedJoystick.gameObject.SetActive(false);
			}
		}

	}
	
	public void OnClickedSetTilt()
	{
		MarkTilt();
		PlaySnd();
		SetToData(2);
		
		if(PauseGame.Instance.GetPause()==false)
		{
			StartCoroutine(ShowPopupOk());
		}else{
			HideMe();
		}
	}
	
	public void OnClickedSetJoystick()
	{	
		MarkJoystick();
		PlaySnd();
		SetToData(1);
		
		if(PauseGame.Instance.GetPause()==false)
		{
			StartCoroutine(ShowPopupOk());
		}else
		{
			HideMe();
		}
	}
	
	private void SetToData(int val)
	{
		if(GameData.Instance)
		{
			GameData.Instance.SetControls(val);
		}
	}
	
	private void MarkTilt()
	{
		if(MarkedTilt)
		{
			MarkedTilt.gameObject.SetActive(true);
		}
		if(MarkedJoystick)
		{
			MarkedJoystick.gameObject.SetActive(false);
		}		
	}
	
	private void MarkJoystick()
	{
		if(MarkedTilt)
		{
			MarkedTilt.gameObject.SetActive(false);
		}
		if(MarkedJoystick)
		{
			MarkedJoystick.gameObject.SetActive(true);
		}		
	}
	
	private void PlaySnd()
	{
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.PlayButtonMenuClick();
		}
	}
	
	private IEnumerator HideMeTimed(float time)
	{
		yield return new WaitForSeconds(time);
		HideMe();
	}
	
	private void HideMe()
	{
		WndCtrl.Instance.ShowSettingsWnd(false);
	}
}
