/*
 * Holds one CPU opponent's route. ReScanCPUwayPoints rebuilds the waypoint list from the direct
 * children that carry OneCpuPointSetup, in hierarchy order, copying each child's speed. It then
 * hands itself to CtrlCpuPlayer, which spawns an opponent at the first waypoint.
 */
using UnityEngine;
using System.Collections.Generic;


public class CpuLevelSettings : MonoBehaviour
{

    public bool ItsPursuitMission;
    public List<CPUwaypoint> CPUwaypoints;
    public void ReScanCPUwayPoints(){
        CPUwaypoints.Clear();
        foreach (Transform child in transform) {
			Debug.Log("one name = "+child.name);
            OneCpuPointSetup ocps= child.GetComponent<OneCpuPointSetup>();
            if(ocps){
                //adding
                CPUwaypoint cp = new CPUwaypoint();
                cp.lerpSpeed = ocps.speed;
                cp.CPUPoint = child;
                CPUwaypoints.Add(cp);
            }
		}
        // Every rescan spawns another opponent through SetupOneCpu.
        PushDataToCtrl();
    }
    void PushDataToCtrl(){
        if(CtrlCpuPlayer.Instance){
            CtrlCpuPlayer.Instance.SetupOneCpu(this);
        }else{
             Debug.LogError("CtrlCpuPlayer.Instance == null");
        }
    }
}

[System.Serializable]
public class CPUwaypoint {
    public float lerpSpeed = 1.0f;
    public Transform CPUPoint;
}
