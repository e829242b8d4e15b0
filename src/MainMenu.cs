/*
 * Fills the main menu's counter labels for stars, passed levels and unlocked planes from the
 * game's singletons, and sends each button click to the window, sound or more-games controller.
 * RefreshValues is the entry point: it clears gameplay line messages, fills the labels, then moves
 * the camera to the hangar view. A missing singleton or label is logged or skipped rather than
 * allowed to throw.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public UILabel StarsCountLabel;
	public UILabel LevelsPassedCountLabel;
	public UILabel LevelsAllCountLabel;
	
	public UILabel PlanesUnlockedCountLabel;
	public UILabel PlanesAllCountLabel;
	
	public void RefreshValues()
	{
		Debug.Log("MainMenu : RefreshValues");
		
		if(GamePlayLineMessagesCtrl.Instance)	{GamePlayLineMessagesCtrl.Instance.HideAllForce();}
		
		RefreshStars();
		
		RefreshUnlockedPlanes();
		RefreshUnlockedLevels();
		
		if(CamerasCtrl.Instance)
		{
			CamerasCtrl.Instance.SetViewHangar();
		}
	}		
	
	private void RefreshStars()
	{
		// -2 stays in the label when GameData is missing, so a negative count on screen marks that
		// case.
		int starsCount = -2;
		if(GameData.Instance)
		{
			starsCount = GameData.Instance.GetCurrentStars();
		}
		else
		{
			Debug.LogError("GameData.Instance == null");
		}
		
		if(StarsCountLabel)
		{
			StarsCountLabel.text = starsCount.ToString();
		}
		else
		{
			Debug.LogError("StarsCountLabel == null");
		}
	}
	
	private void RefreshUnlockedPlanes()
	{
		// The sentinels -1 (all) and -2 (unlocked) remain in the labels if CtrlPlayerSelect.Ins is
		// missing.
		int allPlanesCount = -1;
		int unlockedPlanesCouunt = -2;
		
		if(CtrlPlayerSelect.Ins)
		{
			unlockedPlanesCouunt = CtrlPlayerSelect.Ins.GetUnlockedPlanesCount();
			allPlanesCount = CtrlPlayerSelect.Ins.GetPlanesCount();
		}
		else
		{
			Debug.LogError("!");
		}
		
		if(PlanesUnlockedCountLabel)
		{
			PlanesUnlockedCountLabel.text = unlockedPlanesCouunt.ToString();
		}else{
			Debug.LogError("!");
		}
		
		if(PlanesAllCountLabel)
		{
			PlanesAllCountLabel.text = allPlanesCount.ToString();
		}else{
			Debug.LogError("!");
		}			
	}
	
	private void RefreshUnlockedLevels()
	{
		// Unlike the other counters, a missing GameData or label is skipped silently here, and the
		// labels show 0.
		int levelsAllCount = 0;
		int lastUnpassedLevelNum = 0;
		
		if(GameData.Instance)
		{
			lastUnpassedLevelNum = GameData.Instance.GetLastUnlockedLevel();
			levelsAllCount = GameData.Instance.GetLevelAllCount();
		}
		
		if(LevelsPassedCountLabel)
		{
			// The passed-levels label shows the last unlocked level number from GameData, not a
			// count of passed levels.
			LevelsPassedCountLabel.text = lastUnpassedLevelNum.ToString();
		}

		if(LevelsAllCountLabel)
		{
			LevelsAllCountLabel.text = levelsAllCount.ToString();
		}

	}
	
	
	public void OnClickSettings()
	{
		Debug.Log("OnClickSettings");
		PlaySndOnClick();	
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowSettingsWnd(true);
		}
	}
	
	public void OnClickMoreGames()
	{
		Debug.Log("OnClickMoreGames");
		PlaySndOnClick();
		if(MoreGamesCtrl.Instance)
		{
			MoreGamesCtrl.Instance.More();
		}
	}
	
	public void OnClickPlayGame()
	{
		Debug.Log("OnClickPlayGame");
		PlaySndOnClick();
		// Play and Select Planes both open the plane selection window.
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowPlanesSelectWnd();
		}
	}
	
	public void OnClickSelectPlanes()
	{
		Debug.Log("OnClickSelectPlanes");
		PlaySndOnClick();
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowPlanesSelectWnd();
		}
	}
	
	public void OnClickInvisibleStars()
	{
		Debug.Log("OnClickInvisibleStars");	
		PlaySndOnClick();
		
		if(WndCtrl.Instance)
		{
			WndCtrl.Instance.ShowStarsHowToPopup();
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
