using UnityEngine;

public class PauseWnd : MonoBehaviour {

	/// <summary>
	/// Unpause first so the gameplay window comes back with time running.
	/// </summary>
	public void OnClickResume()
	{
		PauseGame.Instance.UnPause();
		
		if(WndCtrl.Instance)
		{
			// ShowPauseWnd hid every window, so the gameplay window must be shown again here.
			WndCtrl.Instance.ShowGamePlayWnd();
		}
	}
	
	public void OnClickRestart()
	{
		PauseGame.Instance.UnPause();
		
		GamemodeManager.Instance.RestartLevel();
	}
	
	public void OnClickExit()
	{
		PauseGame.Instance.UnPause();
		// Leaves the level: stops playing and clears it. ShowLevelSelectWnd also calls ClearLevel.
		GamemodeManager.Instance.SetInLevel(false);	
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowLevelSelectWnd();
		}
	}	
	
	public void OnClickSettings()
	{
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowSettingsWnd(true);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
