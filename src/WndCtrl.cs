/*
 * Switches the game's UI windows on and off through the static Instance set in Awake. Each
 * full-screen Show method first calls HideAll, which also stops any pending coroutine, then
 * activates its window and, in most cases, calls that window's RefreshValues. Menu screens also
 * clear the current level and start menu music, while the gameplay screen stops the music.
 * Settings, the stars how-to popup and the loading overlay are toggled without hiding other
 * windows, so they appear alongside the current one.
 */
using UnityEngine;
using System.Collections;

public class WndCtrl : MonoBehaviour 
{
	[HideInInspector]
	public static WndCtrl Instance;
	
	public MainMenu StartAppWndObj;
	public SettingsControlsWnd SettingsControlsWndObj;
	public LevelSelectWnd LevelSelectWndObj;
	public PlanesSelectWnd PlanesSelectWnd;
	public LevelFailedWnd LevelFailedWndObj;
	public LevelPassedWnd LevelPassedWndObj;
	public GamePlayWnd GamePlayWndObj;
	public PauseWnd PauseWndObj;
	public GameObject StarsHowTo;
	public GameObject LoadingOverlayObj;
	
	public void ShowStarsHowToPopup()
	{
		Debug.Log("WndCTrl: ShowStarsHowToPopup");
		
		ShowWnd(this.StarsHowTo, true);
	}
	
	public void ShowLoadingOverlay(bool isShow)
	{
		Debug.Log("ShowLoadingOverlay isShow = "+isShow);
		
		ShowWnd(this.LoadingOverlayObj, isShow);
	}
	
	public void ShowStartAppWnd()
	{
		HideAll();
		
		Debug.Log("WndCTrl: ShowStartAppWnd");
		
		ShowWnd(this.StartAppWndObj.gameObject, true);
		this.StartAppWndObj.RefreshValues();
		
		// Clearing the level after the menu is shown means any level still loaded is removed
		// whenever a menu screen opens.
		GamemodeManager.Instance.ClearLevel();
		
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.PlayMenuMusic();
		}
	}
	
	
	public void ShowSettingsWnd(bool isShow)
	{
		Debug.Log("WndCTrl: ShowSettingsWnd");
		
		// Opened without HideAll, so closing it with false reveals whatever window was showing
		// before.
		ShowWnd(this.SettingsControlsWndObj.gameObject, isShow);

		
		if(isShow)
		{
			SettingsControlsWndObj.RefreshValues();
		}
	}
	
	
	public void ShowLevelSelectWnd()
	{
		
		HideAll();
		
		Debug.Log("WndCTrl: ShowLevelSelectWnd");
		
		
		ShowWnd(this.LevelSelectWndObj.gameObject, true);
		this.LevelSelectWndObj.RefreshValues();
		
		GamemodeManager.Instance.ClearLevel();
		
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.PlayMenuMusic();
		}
	}
	
	public void ShowPlanesSelectWnd()
	{
		
		HideAll();
		
		Debug.Log("WndCTrl: ShowPlanesSelectWnd");
		
		
		ShowWnd(this.PlanesSelectWnd.gameObject, true);
		this.PlanesSelectWnd.RefreshValues();
		
		GamemodeManager.Instance.ClearLevel();
		
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.PlayMenuMusic();
		}
	}	
	
	public void ShowLevelFailedWndWnd()
	{
		HideAll();
		
		Debug.Log("WndCTrl: ShowLevelFailedWndWnd");
		
		// Level result screens leave the music as it was.
		ShowWnd(this.LevelFailedWndObj.gameObject, true);
		LevelFailedWndObj.RefreshValues();
	}
	
	public void ShowLevelPassedWndWnd()
	{
		HideAll();
		
		Debug.Log("WndCTrl: ShowLevelPassedWndWnd");
		
		ShowWnd(this.LevelPassedWndObj.gameObject, true);
		LevelPassedWndObj.RefreshValues();		
	}
	
	public void ShowGamePlayWnd()
	{
		HideAll();
		
		Debug.Log("WndCTrl: ShowGamePlayWnd");
		
		ShowWnd(this.GamePlayWndObj.gameObject, true);
		GamePlayWndObj.RefreshValues();	
		
		if(CtrlSnd.Instance)
		{
			CtrlSnd.Instance.StopMenuMusic();
		}
	}
	
	public void HideGameplayUItemprary(float timeSecs)
	{
		Debug.Log("WndCTrl: HideGameplayUItemprary after secs="+timeSecs);
		// Hides the gameplay window now and shows it again after timeSecs, unless another window
		// takes over first (HideAll stops the wait).
		StartCoroutine(HideUI(timeSecs));
	}
	
	private IEnumerator HideUI(float timeSec)
	{
		Debug.Log("WndCTrl: HideUI after secs="+timeSec);
		ShowWnd(this.GamePlayWndObj.gameObject, false);
		// WaitForSeconds counts scaled time, so the delay stretches or halts with Time.timeScale.
		yield return new WaitForSeconds(timeSec);
		ShowWnd(this.GamePlayWndObj.gameObject,true);
	}
	
	public void ShowPauseWnd()
	{
		HideAll();
		
		Debug.Log("WndCTrl:ShowPauseWnd");
		
		ShowWnd(this.PauseWndObj.gameObject, true);
	}
	
	
	
	
	private void ShowWnd(GameObject wnd, bool isShow)
	{
		if(wnd)
		{
			wnd.SetActive(isShow);
		}
		
		// Every shown window is reported to GoogleAnalytics by its GameObject name; hides are not
		// logged.
		if(GoogleAnalytics.Instance!=null && isShow)
		{
			GoogleAnalytics.Instance.LogScreen(wnd.name);
		}
	}
	
	private void HideAll()
	{
		Debug.Log("WndCTrl:HideAll");
		// This stops HideUI among others, so a pending temporary hide cannot reactivate the
		// gameplay UI over a new window; it also ends any other coroutine on this component.
		StopAllCoroutines();
		
		ShowWnd(this.StartAppWndObj.gameObject, false);
		ShowWnd(this.SettingsControlsWndObj.gameObject, false);
		ShowWnd(this.LevelSelectWndObj.gameObject, false);
		ShowWnd(this.LevelFailedWndObj.gameObject, false);
		ShowWnd(this.LevelPassedWndObj.gameObject, false);
		ShowWnd(this.GamePlayWndObj.gameObject, false);
		ShowWnd(this.PauseWndObj.gameObject, false);
		// StarsHowTo and LoadingOverlayObj are not in this list, so they stay as they are across
		// window switches.
		ShowWnd(this.PlanesSelectWnd.gameObject, false);
	}
	
	void Awake()
	{
		WndCtrl.Instance = this;	
	}
	
	// Use this for initialization
	void Start () 
	{
		Debug.Log("WndCtrl : Start()");
	}
}
