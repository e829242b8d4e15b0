/*
 * Shows tutorial hint objects, with matching message-line text, when its OnTrigger methods are
 * called. Awake hides every hint. The speed-up and speed-down hints stay until something hides
 * them. The take-off hint replaces the speed-up hint, picks the tilt or flight-stick variant from
 * the stored control setting, and hides all hints five seconds later. Messages go to the message
 * line for ten seconds.
 */
using UnityEngine;
using System.Collections;

public class CtrlTutorial : MonoBehaviour
{
    public static CtrlTutorial Instance;

    public GameObject SpeedUpObj;
    public GameObject SpeedDownObj;
    public GameObject JoystickUpObj;
    public GameObject JoystickUpTouchObj;

    void Awake(){
        Instance = this;
        HideAll();
    }

    public void SpeedUpTutorial(){
        ShowSpeedUp(true);//MESSAGE
        SendMessageToUI("Throttle up to build speed!");
    }

    void SpeedDownTutorial(){
        ShowSpeedDown(true);
        SendMessageToUI("Throttle down to low speed!");
    }

    public void ShowJoystickUpTotorial(){
       
        ShowSpeedUp(false);
        if(IsTilt()){
            ShowJoystickTouchUp(true);
            SendMessageToUI("Tilt your device back to take off!");
        }else{
            ShowJoystickUp(true);
            SendMessageToUI("Pull the flight stick down to take off!");
        }
        //hide later
        StartCoroutine(HideAllCoroutine(5));
    }

    /// <summary>
    /// Each call starts its own timer; the first to expire hides every hint, including any shown
    /// after that call.
    /// </summary>
    IEnumerator HideAllCoroutine(float time){
        yield return new WaitForSeconds(time);
        HideAll();
    }

    /// <summary>
    /// Tilt is control value 2; when GameData is missing the value falls back to 1, so the
    /// flight-stick hint is shown.
    /// </summary>
    bool IsTilt(){
        int cont = 0;
        if(GameData.Instance){
            cont = GameData.Instance.GetControls();
        }else{
            Debug.LogError("GameData.Instance");
            cont = 1;
        }

        if(cont ==2)return true;//tilt          
        return false;

    }

    void ShowSpeedUp(bool val){
        if(SpeedUpObj){
            SpeedUpObj.SetActive(val);
        }else
            Debug.LogError("object message");
    }

    void ShowSpeedDown(bool b){
        if(SpeedDownObj){
            SpeedDownObj.SetActive(b);
        }else
            Debug.LogError("object message");
    }

    void ShowJoystickUp(bool val){
        if(JoystickUpObj){
            JoystickUpObj.SetActive(val);
        }else
            Debug.LogError("object message");
    }

    void ShowJoystickTouchUp(bool val){
        if(JoystickUpTouchObj){
            JoystickUpTouchObj.SetActive(val);
        }else
            Debug.LogError("object message");
    }
    public void HideAll(){
        ShowSpeedUp(false);
        ShowSpeedDown(false);
        ShowJoystickUp(false);
        ShowJoystickTouchUp(false);
    }
    /// <summary>
    /// These are public entry points, not Unity trigger callbacks; they take no collider and only
    /// log and show their hint.
    /// </summary>
    public void OnTriggerSpeedUP(){
        Debug.Log("CtrlTutorial : OnTriggerSpeedUP");
        SpeedUpTutorial();
    }

    public void OnTriggerSpeedDown(){
        Debug.Log("CtrlTutorial : OnTriggerSpeedDown");
        SpeedDownTutorial();
    }

    public void OnTriggerJoystickUP(){
        Debug.Log("CtrlTutorial : OnTriggerJoystickUP");
        ShowJoystickUpTotorial();
    }

    void SendMessageToUI(string text){
        if(GamePlayLineMessagesCtrl.Instance){
            GamePlayLineMessagesCtrl.Instance.ShowTimed(text,10.0f);
        }
    }
	
}
