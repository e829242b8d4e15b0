/*
 * A zone that reacts to a player collider's entry, recognised by four names, by calling
 * ShowWaterGetter or HideWaterGetter according to isNeedShow, then ignores entries for three
 * seconds. Both handlers log and check that PlaneMissionStuff.Ins exists.
 */
using UnityEngine;
using System.Collections;

public class WatterGetterShowTrigger : MonoBehaviour
{
	bool _once;
	public bool isNeedShow = true;

	void OnTriggerEnter (Collider other) 
	{
		if(other.name =="crashSolid" || other.name=="crashTrigger" || other.name =="camTargPos" || other.name=="camTargPosUP")
		{

			if(_once)
				return;

			if(isNeedShow)
				ShowWaterGetter();
			else HideWaterGetter();

			_once=true;
			// Because _once clears only after three seconds, colliders such as crashSolid and
			// crashTrigger entering together cause one call.
			StartCoroutine(ResetMeAfterTime(3));
		}
	}


	void ShowWaterGetter()
	{
		Debug.Log ("ShowWaterGetter");

		if(PlaneMissionStuff.Ins)
		{

		}
		else
			Debug.LogError("PlaneMissionStuff == null");
	}


	void HideWaterGetter()
	{
		Debug.Log ("HideWaterGetter");

		if(PlaneMissionStuff.Ins)
		{
		}
		else
			Debug.LogError("PlaneMissionStuff == null");
	}

	IEnumerator ResetMeAfterTime(float t)
	{
		yield return new WaitForSeconds(t);
		_once=false;
	}

	void Start()
	{
		// Hides the zone's own mesh during play while the trigger keeps working.
		if(renderer)
			renderer.enabled=false;
	}
}
