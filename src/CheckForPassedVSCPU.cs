/*
 * Finish trigger for races against the CPU: a player collider, matched by name, entering it
 * reports a win, and an object tagged CPU entering it reports a failure. Start hides its renderer
 * so only the trigger volume remains.
 */
using UnityEngine;

public class CheckForPassedVSCPU : MonoBehaviour
{

    void OnTriggerEnter(Collider other){
        Debug.Log("CatchStarCollider : OnTriggerEnter ="+other.name);
        if(other.name=="crashSolid" || other.name=="crashTrigger" || other.name=="camTargPos" || other.name=="camTargPosUP"){
           
            GamemodeManager.Instance.LevelCompleteVSCPU(true);
        }
        if(other.tag == "CPU") {
            GamemodeManager.Instance.LevelFailed(0);
        }
    }
	// Use this for initialization
	void Start () {
        if(this.renderer)renderer.enabled = false;
    }
}
