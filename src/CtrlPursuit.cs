/*
 * Enforces the distance band of a pursuit mission between the player and the CPU object. While the
 * mission is enabled, not yet failed and both objects are set, Update measures their distance. It
 * fails the level once the distance leaves the minimum-maximum band, and sounds and shows a side
 * warning when it leaves the narrower warning band. It also drives two UI sliders showing how far
 * the distance has drifted from the band's midpoint. SetEnablePursuit clears the failure so a new
 * attempt can report again.
 */
using UnityEngine;

public class CtrlPursuit : MonoBehaviour
{
     public static CtrlPursuit Ins;

     public float MinimumDistance = 100.0f;
     public float MinimumForWarning = 110.0f;
     public float MaximumDistance = 1000.0f;
     public float MaximumForWarning =900.0f;
     public float OptimalAutoDistance;
     public float CurrentDistance;
     public bool IsNowPursuotMission;
     GameObject PlayerObj;
     GameObject CpuObj;

     bool isFailed;

    public void SetPlayer(GameObject g ){
        PlayerObj = g;
    }

    public void SetCPU(GameObject g){
        CpuObj = g;
    }

    public void SetEnablePursuit(){
        isFailed = false;
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.ShowPursuitUI(true);
        }
        IsNowPursuotMission = true;
    }

    public void SetDisablePursuit(){
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.ShowPursuitUI(false);
        }
        IsNowPursuotMission = false;
    }

    void UpdatePursuit(){

        if(!IsNowPursuotMission) return;
        if(isFailed) return;
        if(!PlayerObj || !CpuObj){
            return;
        }

        CurrentDistance = Vector3.Distance(PlayerObj.transform.position, CpuObj.transform.position);

        // Midpoint of the band: with the defaults, (1000 + 100) / 2 = 550.
        OptimalAutoDistance = (MaximumDistance + MinimumDistance)/2.0f;

        UpdateOverDistance();

        UpdateSliderRightMinimum();
        UpdateSliderLeftMaximum();
    }

    void UpdateOverDistance(){
        // With the defaults, failure is below 100 or above 1000, and warnings begin below 110 or
        // above 900.
        if(CurrentDistance >MaximumDistance || CurrentDistance < MinimumDistance){
            Debug.Log("Pursuit :  DISTNCE OVER NOW");
            SendPLayerFail();
        }

        if(CurrentDistance >MaximumForWarning || CurrentDistance < MinimumForWarning){
            // Called every frame while outside the warning band; PlayWarning does not restart a
            // sound that is still playing.
            PlayWarningSnd();
        }

        if(CurrentDistance >MaximumForWarning){
            ShowWarningLeft(true);
        }else{
            ShowWarningLeft(false);
        }

        if(CurrentDistance <MinimumForWarning ){
            ShowWarningRight(true);
        }else{
           ShowWarningRight(false);
        }


        
    }

    void PlayWarningSnd(){
        if(CtrlSnd.Instance){
            CtrlSnd.Instance.PlayWarning();
        }else{
            Debug.LogError("CtrlSnd.Instance == null");
        }
    }

    void ShowWarningRight(bool isShow){
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.ShowRightWarning(isShow);
        }
    }
    void ShowWarningLeft(bool isShow){
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.ShowLeftWarning(isShow);
        }
    }

    void UpdateSliderRightMinimum(){
        float _val = 0.0f;

        if(CurrentDistance < OptimalAutoDistance){
            // Fills from 0 at the midpoint to 1 at the minimum: with the defaults, a distance of
            // 325 gives (550 - 325) / (550 - 100) = 0.5.
            float _max = (OptimalAutoDistance - MinimumDistance);
            float _now = OptimalAutoDistance - CurrentDistance;
            // Guards the division when MinimumDistance equals the midpoint.
            if(_max ==0)_max = 0.01f;
            _val = _now/_max;
        }else{
            _val = 0.0f;
        }
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.SetRightSliderVal(_val);
        }
    }

    void UpdateSliderLeftMaximum(){
        float _val = 0.0f;

        if(CurrentDistance>OptimalAutoDistance){
            // Mirror of the right slider: a distance of 775 gives (775 - 550) / (1000 - 550) =
            // 0.5.
            float _max = (MaximumDistance - OptimalAutoDistance);
            float _now = (CurrentDistance- OptimalAutoDistance);
            if(_max ==0)_max = 0.01f;
            _val = _now/_max;
        }else{
            _val = 0.0f;
        }
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.SetLeftSliderVal(_val);
        }
    }

    private void SendPLayerFail()
    {
        // Reports the failure only once per attempt; isFailed also stops further distance updates.
        if(isFailed) return;
        GamemodeManager.Instance.LevelFailed(0);
        isFailed=true;
    }

    void Awake () {
        Ins = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        UpdatePursuit();
		
	}
}
