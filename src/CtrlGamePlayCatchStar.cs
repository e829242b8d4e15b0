/*
 * Tracks whether the star has been caught in the current run. The first SetStarCatched plays the
 * bonus sound, marks the star in the UI and, after one second, shows a message for three seconds.
 * Further calls do nothing until Reset clears the flag.
 */
using UnityEngine;
using System.Collections;

public class CtrlGamePlayCatchStar : MonoBehaviour
{
    bool isStarCatched;

    public static CtrlGamePlayCatchStar Instance;

    public void Reset(){
        isStarCatched = false;
    }

    public void SetStarCatched(){
        if(isStarCatched) return;
        Debug.Log("SetStarCatched =  TRUE");
        isStarCatched = true;
        if(CtrlSnd.Instance){
            CtrlSnd.Instance.PlayBonusCatch();
        }
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.SetStarCatched(true);
        }
        StartCoroutine(ShowMessage(1.0f));
    }
    IEnumerator ShowMessage(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        if(GamePlayLineMessagesCtrl.Instance){
            string _message ="Good Job, you got a star!";
            GamePlayLineMessagesCtrl.Instance.ShowTimed(_message,3.0f);
        }
    }
    public bool GetStarCatched(){
        return isStarCatched;
    }

    void Awake() {
        Instance = this;
    }
}
