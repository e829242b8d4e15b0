/*
 * Level-complete window. RefreshValues sets the new-plane button from GameData and shows the stars
 * earned on this level. SetCurrentStars compares the total star count with plane thresholds from
 * PlaneManager for the current game mode and decides whether an unlock button appears. Each
 * plane's pop-up is shown at most once, remembered by a PlayerPrefs key per plane. Every button
 * plays a click sound and opens the next level, plane select, main menu or the stars help popup.
 */
using UnityEngine;

using System.Collections.Generic;
public class LevelPassedWnd : MonoBehaviour
{
    public static LevelPassedWnd Instance;


    //  plane  tooltips  and  unlock   BUTTON
    public GameObject BtnNewPlaneUnlockedObj;
    /// <summary>
    /// RefreshUnlockedNewPlane shows exactly one of this and BtnNewPlaneUnlockedObj when both are
    /// assigned; SetCurrentStars changes only the unlock button.
    /// </summary>
    public GameObject BtnToHideOnNewPlane; 



    /// <summary>
    /// Pairs switched by SetEnable: for each star either the ON sprite draws and the OFF sprite is
    /// hidden, or the reverse.
    /// </summary>
    public UISprite Star_1_ON;
    public UISprite Star_2_ON;
    public UISprite Star_3_ON;
    public UISprite Star_1_OFF;
    public UISprite Star_2_OFF;
    public UISprite Star_3_OFF;

    public void RefreshValues()
    {
        RefreshUnlockedNewPlane();
        RefreshStarsCurrentLevel();


        if (GamePlayLineMessagesCtrl.Instance) GamePlayLineMessagesCtrl.Instance.HideAllForce();
    }

    /// <summary>
    /// Without GameData the unlock button stays hidden and the other button is shown.
    /// </summary>
    void RefreshUnlockedNewPlane()
    {
        bool isNewPlaneUnlocked = false;

        if (GameData.Instance)
        {
            isNewPlaneUnlocked = GameData.Instance.IsNewPlaneUnloced();
        }

        if (BtnNewPlaneUnlockedObj ) BtnNewPlaneUnlockedObj.SetActive(isNewPlaneUnlocked);
        if (BtnToHideOnNewPlane) BtnToHideOnNewPlane.SetActive(!isNewPlaneUnlocked);
    }



    /// <summary>
    /// Needs GameData.Instance to exist.
    /// </summary>
    void RefreshStarsCurrentLevel()
    {
        int starsOnCurrentLevel = 0;

        starsOnCurrentLevel = GameData.Instance.GetStarsOnCurrentLevel();
        SetStars(starsOnCurrentLevel);
    }


    /// <summary>
    /// Values outside 0 to 3 match no branch and leave the sprites unchanged. Example: 2 lights
    /// stars one and two and leaves star three off.
    /// </summary>
    public void SetStars(int val)
    {
        if (val == 0)
        {
            SetEnable(false, false, false);
        }

        if (val == 1)
        {
            SetEnable(true, false, false);
        }

        if (val == 2)
        {
            SetEnable(true, true, false);
        }

        if (val == 3)
        {
            SetEnable(true, true, true);
        }
    }


    void SetEnable(bool val1, bool val2, bool val3)
    {
        if (Star_1_ON) Star_1_ON.enabled = val1;
        if (Star_1_OFF) Star_1_OFF.enabled = !val1;

        if (Star_2_ON) Star_2_ON.enabled = val2;
        if (Star_2_OFF) Star_2_OFF.enabled = !val2;

        if (Star_3_ON) Star_3_ON.enabled = val3;
        if (Star_3_OFF) Star_3_OFF.enabled = !val3;
    }




    /// <summary>
    /// Thresholds come from entries 1, 2 and 3 of the mode's plane list, so that list needs at
    /// least four entries; entry 0 is never tested. With thresholds 5, 10 and 20, a total of 12
    /// falls only into the second range, so plane 2's pop-up is considered. The checks are separate
    /// ifs: if the thresholds are not ascending, several can run and the last one decides the
    /// button.
    /// </summary>
    public void SetCurrentStars(int currentPassedAllStars)
    {
        int plainUnlockNeedStars_1 = 0;
        int plainUnlockNeedStars_2 = 0;
        int plainUnlockNeedStars_3 = 0;
        int mode = GamemodeManager.Instance.CurrentGamemode;

        List<PlaneInfo> planes = PlaneManager.Instance.PlaneData[mode].GetPlane;

        plainUnlockNeedStars_1 = planes[1].ReqStars;
        plainUnlockNeedStars_2 = planes[2].ReqStars;
        plainUnlockNeedStars_3 = planes[3].ReqStars;

        Debug.Log("Plane need stars for unlock: \n plainUnlockNeedStars_1=" + plainUnlockNeedStars_1 
            + "\n plainUnlockNeedStars_2 = " + plainUnlockNeedStars_2 + "\n plainUnlockNeedStars_3 = " + plainUnlockNeedStars_3);
        Debug.Log("currentPassedAllStars = " + currentPassedAllStars);

        // Hidden by default. It comes back only when a range below matches a plane whose pop-up
        // has not yet been shown, so below the first threshold it stays hidden.
        BtnNewPlaneUnlockedObj.SetActive(false);

        if (currentPassedAllStars >= plainUnlockNeedStars_1
            && currentPassedAllStars < plainUnlockNeedStars_2 )
        {
            Debug.Log("plane 1 unlocked");

            if (!IsPlaneNewShowed(1))
            {
                Debug.Log("Unlock 1 plane not showed  - show NOW");

                BtnNewPlaneUnlockedObj.SetActive(true);
                // Saved as soon as the button is shown, so later passes with the same total keep
                // it hidden.
                SaveAlreadyShowedNewPlaneBtn(1);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 1 plane showed  - NOT show");
            }
        }

        if (currentPassedAllStars >= plainUnlockNeedStars_2
            && currentPassedAllStars < plainUnlockNeedStars_3)
        {
            Debug.Log("plane 2 unlocked");

            if (!IsPlaneNewShowed(2))
            {
                Debug.Log("Unlock 2 plane not showed  - show NOW");
                BtnNewPlaneUnlockedObj.SetActive(true);
                SaveAlreadyShowedNewPlaneBtn(2);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 2 plane showed  - NOT show");
            }
        }

        if (currentPassedAllStars >= plainUnlockNeedStars_3)
        {
            Debug.Log("plane 3 unlocked");

            if (!IsPlaneNewShowed(3))
            {
                Debug.Log("Unlock 3 plane not showed  - show NOW");

                BtnNewPlaneUnlockedObj.SetActive(true);
                SaveAlreadyShowedNewPlaneBtn(3);
            }
            else
            {
                BtnNewPlaneUnlockedObj.SetActive(false);
                Debug.Log("Unlock 3 plane showed  - NOT show");
            }
        }

    }


    /// <summary>
    /// Only the key's presence counts; the stored value is never read.
    /// </summary>
    bool IsPlaneNewShowed(int planeIdex)
    {
        string planePref = "PopShowed_" + planeIdex.ToString();
        if( PlayerPrefs.HasKey ( planePref) ){
            return true;
        }
        return false;
    }


    void SaveAlreadyShowedNewPlaneBtn( int index)
    {
        Debug.Log("SaveAlreadyShowedNewPlaneBtn :" + index);
        string planePref = "PopShowed_" + index.ToString();
        // The stored string does not matter, since IsPlaneNewShowed only tests HasKey. The key
        // depends on the plane index only, not on the game mode.
        PlayerPrefs.SetString(planePref, ":)");

    }

    #region    //   BUTTONS
    public void OnClickedPlayNext()
    {
        GamemodeManager.Instance.NextLevel();
        PlaySndOnClick();
    }


    public void OnClickedMoreGames()
    {
        if (MoreGamesCtrl.Instance)
        {
            MoreGamesCtrl.Instance.More();
        }
        PlaySndOnClick();
    }

    public void OnClickedNewPlaneUnlocked()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowPlanesSelectWnd();
        }
        PlaySndOnClick();
    }


    public void OnClickedMainmenu()
    {
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowStartAppWnd ();
        }
        PlaySndOnClick();
    }
    #endregion





    public void OnClickInvisibleStars()
    {
        Debug.Log("OnClickInvisibleStars");

        PlaySndOnClick();
        if (WndCtrl.Instance) WndCtrl.Instance.ShowStarsHowToPopup();
    }



    void Awake()
    {
        Instance = this;
    }


    void PlaySndOnClick()
    {
        if (CtrlSnd.Instance) CtrlSnd.Instance.PlayButtonMenuClick();
    }


}
