/*
 * Spawns CPU opponents and starts them after an on-screen countdown. CpuLevelSettings calls
 * SetupOneCpu, which instantiates the prefab at a route's first waypoint and adds its controller
 * to CPUs. PlayWithCPUS later runs the countdown and only then calls StartCPU on every registered
 * opponent. CleanAll stops any pending countdown, resets the countdown UI, and kills and forgets
 * all registered opponents.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class CtrlCpuPlayer : MonoBehaviour
{
    public static CtrlCpuPlayer Instance;
    public GameObject CPUplayerPrefab;
     bool isNowPlaying;
    public int StartCounterSecs=5;
    public float speedForPlane_0 = 1.0f;
    public float speedForPlane_1 = 1.1f;
    public float speedForPlane_2 = 1.2f;
    public float speedForPlane_3 = 1.3f;

    [Header("Debug Pushed CPUS")]
    public List<OneCPUController> CPUs = new List<OneCPUController>();

    public void PlayWithCPUS()
    {
        StartCoroutine(RunScenario());
    }
  

    public void PlayWithCPU(CpuLevelSettings levelSettings)
    {
        if(!ISdataOK(levelSettings)) {
            Debug.LogError("CtrlCpuPlayer : levelSettings : Some error");
            return;
        }
    }
    /// <summary>
    /// Rejects a null settings object, any waypoint with no transform or a zero lerpSpeed (logging
    /// its zero-based index), and a missing prefab; an empty waypoint list passes.
    /// </summary>
    bool ISdataOK(CpuLevelSettings levelSettings){
        if(!levelSettings){
            Debug.Log("levelSettings == null");
            return false;
        }
        int index = -1;
        foreach (CPUwaypoint point in levelSettings.CPUwaypoints){
            index++;
            if(point.CPUPoint==null){
                Debug.LogError("point.CPUPoint == null  num = "+index);
                return false;
            }
            if(point.lerpSpeed==0){
                Debug.LogError("point.lerpSpeed == 0 num = "+index);
                return false;
            }
        }
        if(CPUplayerPrefab==null){
            Debug.LogError("CPUplayerPrefab == null cant instance enemy");
            return false;
        }
        return true;
    }

     /// <summary>
     /// With StartCounterSecs at 5 the loop shows 5, 4, 3, 2, 1, 0, each for one second followed by
     /// a tick sound, so six ticks play before the end sound; the GO label then stays up one more
     /// second.
     /// </summary>
     IEnumerator StartCounter(){
        Debug.Log("Starting counter");
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.StartCounterRootObjShow();
            GamePlayWnd.Instance.HideGOcounter();
            GamePlayWnd.Instance.SpeedSliderHide();
        }else{
            Debug.LogError("StartCounter : GamePlayWnd.Instance == null");
        }
		
		int curTime = StartCounterSecs;
        while(curTime>=0){
             if(GamePlayWnd.Instance)GamePlayWnd.Instance.StartCounterValueShow(true);
             if(GamePlayWnd.Instance)GamePlayWnd.Instance.SetStartCounterVal(curTime);
             yield return new WaitForSeconds(1.0f);
             if(CtrlSnd.Instance)CtrlSnd.Instance.PlayCounter();
             curTime--;
         }
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.SpeedSliderShow();
            GamePlayWnd.Instance.StartCounterValueShow(false);
        }
        if(CtrlSnd.Instance)CtrlSnd.Instance.PlayCounterEnd();
        if(GamePlayWnd.Instance){
            GamePlayWnd.Instance.ShowGOcounter();
           
		
            // This wait sits inside the UI check, so without GamePlayWnd the coroutine finishes
            // right after the end sound.
            yield return new WaitForSeconds(1.0f);
            GamePlayWnd.Instance.StartCounterRootObjHide();
            
        }
        yield return null;
    }

    IEnumerator RunScenario() {

		Debug.Log("CtrlCpuPlayer : RunScenario");
		// Waiting on the nested coroutine keeps opponents still until the countdown has fully
		// finished.
		yield return StartCoroutine(StartCounter());

		foreach (OneCPUController cpuCtrl in CPUs) {
			cpuCtrl.StartCPU();
		}

    }

    public void SetupOneCpu(CpuLevelSettings levelSettings ) {
        // Needs at least one waypoint and a prefab; the spawn pose is the first waypoint's
        // position and rotation.
        GameObject g = Instantiate(CPUplayerPrefab, levelSettings.CPUwaypoints[0].CPUPoint.position,levelSettings.CPUwaypoints[0].CPUPoint.rotation) as GameObject;
        OneCPUController ctrl =  g.transform.GetComponent<OneCPUController>();
        if(!ctrl) {
            Debug.LogError("_cpuCtrl");
            return;
        }

        CPUs.Add(ctrl);

		// Every opponent gets speedForPlane_0.
		ctrl.SetData(levelSettings,speedForPlane_0);

        if(levelSettings.ItsPursuitMission){
            ctrl.ShowRedMark();
        }else{
            ctrl.HideRedMark();
        }
    }

    public void CleanAll() {
        if(GamePlayWnd.Instance)
                GamePlayWnd.Instance.SpeedSliderShow();
        // Stops both the countdown and RunScenario, so opponents are never started once a clean-up
        // has run during the countdown.
        StopAllCoroutines();
        if(GamePlayWnd.Instance){
                GamePlayWnd.Instance.StartCounterRootObjHide();
                GamePlayWnd.Instance.HideGOcounter();
        }
        foreach (OneCPUController ctrl in CPUs) {
			
            ctrl.Kill();
		}

        CPUs.Clear();
    }

    void Awake() {
        Instance = this;
    }
}
