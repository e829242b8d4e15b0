/*
 * Game-over window. RefreshValues clears in-game line messages and replays the background fade,
 * and the buttons lead to the main menu, more games or a level restart.
 */
using UnityEngine;

public class LevelFailedWnd : MonoBehaviour {

    public TweenAlpha GameOverBackEffect;

    public void RefreshValues()
    {
        if (GamePlayLineMessagesCtrl.Instance) GamePlayLineMessagesCtrl.Instance.HideAllForce();

        if ( GameOverBackEffect )
        {
            GameOverBackEffect.enabled = true;
            GameOverBackEffect.ResetToBeginning();
        }
    }


    #region    //   	BUTTONS
    public void OnClickedMainMenu()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowStartAppWnd();
        }
    }

    public void OnClickedMoreGames()
    {
        if (MoreGamesCtrl.Instance) MoreGamesCtrl.Instance.More();
    }

    public void OnClickedRetryLevel()
    {
        GamemodeManager.Instance.RestartLevel();
    }
    #endregion

    // Use this for initialization
	void Start () 
	{
	
	}
}
