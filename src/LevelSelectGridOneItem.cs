/*
 * One cell of the level select grid. After cloning it, LevelSelectWnd sets its number, stars, lock
 * and last-unlocked marker. Locking hides every star object, so star counts show only on unlocked
 * cells. Clicking an unlocked cell loads the level at once when no interstitial is ready, or
 * otherwise runs a timed coroutine that shows the ad between a loading overlay and the level load.
 */
using UnityEngine;
using System.Collections;


public class LevelSelectGridOneItem : MonoBehaviour
{
    public UISprite Star_1_ON;
    public UISprite Star_2_ON;
    public UISprite Star_3_ON;
    public UISprite Star_1_OFF;
    public UISprite Star_2_OFF;
    public UISprite Star_3_OFF;


    public UISprite LastUnlockedSprite;


    public UICenterOnChild CenterOnChildComponent;


    public UILabel LevelNum;


    public UISprite LockSprite;

    /// <summary>
    /// Checked in OnItemClick: a locked cell still plays the click sound but loads nothing.
    /// </summary>
    public bool isLocked;

    /// <summary>
    /// Zero-based level index passed to LoadLevel; SetLevelNum displays it plus one, so index 0
    /// reads "1".
    /// </summary>
    public int levelNumInt;


    public void SetLock(bool isLock)
    {
        isLocked = isLock;
        if (LockSprite) LockSprite.enabled = isLocked;

        // DeleteStars switches GameObjects while SetStars only switches sprite rendering, so a
        // locked cell hides its stars whatever count was set.
        DeleteStars(isLock);
    }


    public void SetlastUnlockedSprite(bool isSet)
    {
        if (!LastUnlockedSprite) return;

        LastUnlockedSprite.gameObject.SetActive(isSet);
    }

    IEnumerator CenterOnChildDisable(float time)
    {

        yield return new WaitForSeconds(time);

        if (CenterOnChildComponent) CenterOnChildComponent.enabled = false;
    }

    /// <summary>
    /// Turns the centering component on; CenterOnChildDisable turns it off one second later.
    /// </summary>
    public void SetCentered()
    {
        Debug.Log("LevelSelectGridOneItem : SetCentered ");

        if (CenterOnChildComponent) CenterOnChildComponent.enabled = true;

        StartCoroutine(CenterOnChildDisable(1f));
    }




    public void SetLevelNum(int val)
    {
        levelNumInt = val;
        if (LevelNum) LevelNum.text = (levelNumInt + 1).ToString();
    }


    /// <summary>
    /// Values outside 0 to 3 leave the sprites unchanged.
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


    public void DeleteStars(bool isDelete)
    {
        if (Star_1_ON) Star_1_ON.gameObject.SetActive(!isDelete);
        if (Star_2_ON) Star_2_ON.gameObject.SetActive(!isDelete);
        if (Star_3_ON) Star_3_ON.gameObject.SetActive(!isDelete);

        if (Star_1_OFF) Star_1_OFF.gameObject.SetActive(!isDelete);
        if (Star_2_OFF) Star_2_OFF.gameObject.SetActive(!isDelete);
        if (Star_3_OFF) Star_3_OFF.gameObject.SetActive(!isDelete);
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




    #region    //   Buttons

    public void OnItemClick()
    {
        Debug.Log("OnItemClick : levelNumInt = " + levelNumInt + "  locked = " + isLocked);

        PlaySndOnClick();


        if (isLocked) return;

        // On the ad path the level loads about three seconds after the click, inside wait_advert.
        // Otherwise it loads at once and a new interstitial is requested.
        if (AdMob_Manager.Instance.IntIsReady) ShowAdmob();
        else {
            GamemodeManager.Instance.LoadLevel(levelNumInt);
            AdMob_Manager.Instance.LoadInterstitial(false);
        }
    }

    void ShowAdmob()
    {
        StartCoroutine(wait_advert());
    }


    /// <summary>
    /// Timeline: loading overlay on, 2 s, interstitial shown, 1 s, overlay off and level loaded, 2
    /// s, next interstitial requested. WaitForSeconds uses scaled time, and the coroutine ends if
    /// this object is disabled or destroyed.
    /// </summary>
    IEnumerator wait_advert()
    {
        NGUI_ScreenManager.Instance.LoadingAdvert.SetActive(true);

        yield return new WaitForSeconds(2f);

        AdMob_Manager.Instance.ShowInterstitial();

        yield return new WaitForSeconds(1f);

        NGUI_ScreenManager.Instance.LoadingAdvert.SetActive(false);

        GamemodeManager.Instance.LoadLevel(levelNumInt);

        yield return new WaitForSeconds(2f);

        AdMob_Manager.Instance.LoadInterstitial( false );
    }

    #endregion




    void PlaySndOnClick()
    {
        if (CtrlSnd.Instance) CtrlSnd.Instance.PlayButtonMenuClick();
    }

   
}
