/*
 * Star pickup: when one of the player's named colliders enters its trigger, it reports the catch,
 * then flies toward that collider while shrinking, and deactivates itself three seconds later.
 */
using UnityEngine;
using System.Collections;

public class CatchStarCollider : MonoBehaviour
{
    bool isNeedAnimate;
    Transform bodyMagnit;
    float speedAnimate = 5.0f;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
         if(!isNeedAnimate) return;
         if(bodyMagnit==null) return;
         // At speedAnimate 5 and 60 fps, position closes about 0.08 of the gap per frame, and
         // scale, at double rate, about 0.17.
         transform.position       = Vector3.Lerp(transform.position,       bodyMagnit.transform.position,Time.deltaTime*speedAnimate); 
         transform.localScale     = Vector3.Lerp(transform.localScale,     Vector3.zero,                 Time.deltaTime*speedAnimate*2); 
      
	}
    void OnTriggerEnter(Collider other){
        Debug.Log("CatchStarCollider : OnTriggerEnter ="+other.name);
        // Matches by object name only; colliders with any other name are ignored.
        if(other.name=="crashSolid" || other.name=="crashTrigger" || other.name=="camTargPos" || other.name=="camTargPosUP"){
            bodyMagnit = other.transform;
            isNeedAnimate = true;
            Catch();
            StartCoroutine(HideStar(3.0f));
        }
    }
    void Catch(){
        if(CtrlGamePlayCatchStar.Instance){
            CtrlGamePlayCatchStar.Instance.SetStarCatched();
            
        }
    }
    
    IEnumerator HideStar(float time){
        yield return new WaitForSeconds(time);
        transform.gameObject.SetActive(false);
    }
}
