/*
 * Level select window. RefreshValues empties the grid and clones the LevelOneItem template once
 * for each level in GameData, giving each clone its star count, number, lock state and
 * last-unlocked marker. Levels after the last unlocked one are locked, and the clone at index 7 is
 * told to center the view on itself. Its buttons go to plane select or the main menu, each with a
 * click sound.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelSelectWnd : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the latest awakened instance wins.
    /// </summary>
    public static LevelSelectWnd Instance;


  	public UIGrid GridLevelsRoot;

    /// <summary>
    /// Template for the level cells. It is deactivated before and after the loop, and each clone is
    /// activated right after Instantiate.
    /// </summary>
    public GameObject LevelOneItem;

    /// <summary>
    /// Rebuilds the whole grid each time the window is shown; CleanUpCHilds removes the old items.
    /// </summary>
    public void RefreshValues()
    {
        if (GamePlayLineMessagesCtrl.Instance) GamePlayLineMessagesCtrl.Instance.HideAllForce();

        // Index 7 is the eighth cell, labelled "8"; with fewer than eight levels no cell is
        // centered.
        int level_at_center = 7;
        bool isCentered = true;




        CleanUpCHilds();

        Debug.Log("RefreshValues");

        LevelOneItem.SetActive(false);

        int levelsCount = 0;

        int lastLevelUnlocked = 0;
        

        List<int> getterArray = new List<int>();

        // Without GameData levelsCount stays 0, so the grid is left empty after cleanup.
        if (GameData.Instance)
        {

            levelsCount = GameData.Instance.GetLevelAllCount();

            lastLevelUnlocked = GameData.Instance.GetLastUnlockedLevel();
            

 
            getterArray.Clear();

            Debug.Log("allsLevels = " + levelsCount.ToString());


            for (int i = 0; i < levelsCount; i++)
            {
                int starsOnLevel = GameData.Instance.GetStarsOnLevel(i);
                getterArray.Add(starsOnLevel);

                GameObject newbg = GameObject.Instantiate(LevelOneItem, Vector3.zero, Quaternion.identity) as GameObject;
                newbg.SetActive(true);
                LevelSelectGridOneItem LSGOneITem = newbg.transform.GetComponent<LevelSelectGridOneItem>();

                if (LSGOneITem)
                {
                   LSGOneITem.SetStars(starsOnLevel);
                }


                if (LSGOneITem)
                {
                   LSGOneITem.SetLevelNum(i);
                }


                // Example: with lastLevelUnlocked 3, cells 0 to 3 are open, cell 3 gets the
                // last-unlocked marker, and cells from 4 up are locked with their stars hidden.
                if (i > lastLevelUnlocked )
                {
                    if (LSGOneITem)
                    {
                      LSGOneITem.SetLock(true);
                    }
                      
                }
                else
                {
                    if (LSGOneITem) LSGOneITem.SetLock(false);
                }



                if (i == lastLevelUnlocked)
                {
                    if (LSGOneITem)
                    {
                        LSGOneITem.SetlastUnlockedSprite(true);
                    }
                }
                else
                {
                    if (LSGOneITem)
                    {
                        LSGOneITem.SetlastUnlockedSprite(false);
                    }
                
                }




                GridLevelsRoot.AddChild(newbg.transform);
                // Instantiate leaves the clone at the world origin with no parent. Setting local
                // scale to one after it joins the grid makes its size follow the grid's scale.
                newbg.transform.localScale = Vector3.one;


                if (isCentered)
                {
                    if (i == level_at_center)
                    {
                        if (LSGOneITem)
                        {

                            Debug.Log("Centered on item = " + level_at_center.ToString(), transform);
                            LSGOneITem.SetCentered();
                        }

                    }
                }


            }
        }


        LevelOneItem.SetActive(false);
    }


    void CleanUpCHilds()
    {
        // Deactivated at once, so the grid places the new items from the start, and destroyed at
        // the end of the frame; GridLevelsRoot must be assigned.
        foreach (Transform child in GridLevelsRoot.transform)
        {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }
    }

    #region    //   	BUTTONS
    public void OnClickSelectPlane()
    {
        PlaySndOnClick();
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowPlanesSelectWnd();
        }
    }

    public void OnClickMainMenu()
    {
        PlaySndOnClick();
        if (WndCtrl.Instance)
        {
            WndCtrl.Instance.ShowStartAppWnd();
        }
    }
    #endregion

    void Awake()
    {
        Instance = this;
    }


    void PlaySndOnClick()
    {
        if (CtrlSnd.Instance) CtrlSnd.Instance.PlayButtonMenuClick();
    }
}
