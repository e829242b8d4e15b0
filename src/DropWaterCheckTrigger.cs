/*
 * A mission zone that judges a drop. While a player collider stays inside, it reads the drop
 * button state from CtrlPlayerDrop on each physics step; a press starts the water and cargo
 * effects and activates the override camera. On the first player exit it shows the good or fail
 * message and stops the water effect. It then completes the level, unless
 * ThisIsNotLastCheckTrigger is set, or fails it after three seconds. Flags rearm ten seconds later
 * or on OnEnable. Player colliders are recognised by four names.
 */
using UnityEngine;
using System.Collections;

public class DropWaterCheckTrigger : MonoBehaviour
{

	public OneMessage OutZoneFailText;
	public OneMessage OutZoneGoodText;
	public bool ThisIsNotLastCheckTrigger=false;

	public bool IsDropWater=true;
	public bool IsDropCargo=true;

	/// <summary>
	/// The last value read from CtrlPlayerDrop while inside; OnTriggerExit decides success or
	/// failure from it.
	/// </summary>
	bool isDropeed=false;
	public GameObject OvverideCamPivot;
	/// <summary>
	/// isExited stops repeated outcomes from several player colliders. isCamShowed makes show and
	/// hide act only on a change of state.
	/// </summary>
	bool isExited=false;
	bool isCamShowed=false;
		
	void StartDropEffect()
	{
		if(PlaneMissionStuff.Ins)
		{
			if(IsDropWater)
				PlaneMissionStuff.Ins.StartWaterDropEffect();
			if(IsDropCargo)
				PlaneMissionStuff.Ins.StartDropCargos();
		}
	}

	/// <summary>
	/// Runs on each physics step for every player collider inside, so releasing the button hides
	/// the camera and pressing it again restarts the drop effects.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{
		if(other.name =="crashSolid" || other.name=="crashTrigger" || other.name =="camTargPos" || other.name=="camTargPosUP")
		{
					Debug.Log ("DropWaterCheckTrigger : OnTriggerStay PLAYER");

					if(CtrlPlayerDrop.Ins)
						isDropeed = CtrlPlayerDrop.Ins.GetDropPressed();
					else
						Debug.LogError("CtrlPlayerDrop.Ins == null");

					if(isDropeed)
						ShowOvverideCam();
					else
						HideOvverideCam();
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if(other.name =="crashSolid" || other.name=="crashTrigger" || other.name =="camTargPos" || other.name=="camTargPosUP")
		{
			// Each player collider fires its own exit; only the first one decides the outcome
			// until the flags are cleared.
			if(isExited)
					return;

			Debug.Log ("DropWaterCheckTrigger : OnTriggerExit PLAYER drop pressed = "+isDropeed);

			if(isDropeed)
				StartCoroutine(OkCoroutine());
			else
				StartCoroutine(FailCoroutine());

			// StopWaterDropEffect also stops every PlaneMissionStuff coroutine, including a cargo
			// drop still in progress.
			if(PlaneMissionStuff.Ins)
				PlaneMissionStuff.Ins.StopWaterDropEffect();
			
			isExited=true;
		}
	}
	 
	IEnumerator OkCoroutine()
	{

		if(GamePlayLineMessagesCtrl.Instance)
		{
			string  text = "OkCoroutine";
			if(OutZoneGoodText)
				text = OutZoneGoodText.GetMessageText();
			GamePlayLineMessagesCtrl.Instance.ShowTimed(text,3);

		}

		StartCoroutine(ResetDropWaterTriggerdelayed(10));

		// An intermediate trigger only yields one frame. The last trigger waits the three seconds
		// the message is shown, then reports a won level.
		if(ThisIsNotLastCheckTrigger)
			yield return null;
		else
		{
			yield return new WaitForSeconds(3);

			if(GamemodeManager.Instance)
				GamemodeManager.Instance.LevelCompleteVSCPU(true);	
		}

		if(CtrlPlayerDrop.Ins)
			CtrlPlayerDrop.Ins.Reset();

		if(CtrlPlayerDrop.Ins)
			CtrlPlayerDrop.Ins.Reset();

	}

	IEnumerator FailCoroutine()
	{
		if(GamePlayLineMessagesCtrl.Instance)
		{
			string  text = "FailCoroutine";
			if(OutZoneFailText)
				text = OutZoneFailText.GetMessageText();
			GamePlayLineMessagesCtrl.Instance.ShowTimed(text,3);

		}

		// The wait lets the three-second fail message show before LevelFailed(0).
		yield return new WaitForSeconds(3);

		if(GamemodeManager.Instance)
			GamemodeManager.Instance.LevelFailed(0);

		HideOvverideCam();

		if(CtrlPlayerDrop.Ins)
			CtrlPlayerDrop.Ins.Reset();

		StartCoroutine(ResetDropWaterTriggerdelayed(10));

	}

	void ShowOvverideCam()
	{
		if(isCamShowed)
			return;

		// Sits behind the isCamShowed guard, so the drop effects start only when the camera goes
		// from hidden to shown.
		StartDropEffect();

		if(OvverideCamPivot)
			OvverideCamPivot.SetActive(true);
		isCamShowed=true;
	}

	void HideOvverideCam()
	{
		if(!isCamShowed)
			return;

		if(OvverideCamPivot)
			OvverideCamPivot.SetActive(false);

		isCamShowed=false;
	}

	IEnumerator ResetAuto()
	{
		yield return new WaitForSeconds(10);
		HideOvverideCam();
	}

	void Start()
	{
		if(renderer)
			renderer.enabled=false;
	}

	void OnEnable()
	{
		// Runs before isCamShowed is cleared, so a camera left active is switched off when the
		// zone is re-enabled.
		HideOvverideCam();
		isDropeed=false;
		isCamShowed=false;
		isExited=false;

		if(CtrlPlayerDrop.Ins)
			CtrlPlayerDrop.Ins.Reset();
	}
	/// <summary>
	/// Called by both outcome coroutines with 10, so the zone can judge a new pass ten seconds
	/// after an exit.
	/// </summary>
	public IEnumerator ResetDropWaterTriggerdelayed(float t)
	{

		yield return new WaitForSeconds(t);
		Debug.Log("BE CAREFUL its reseted after time ResetDropWaterTriggerdelayed");
		HideOvverideCam();
		isDropeed=false;
		isCamShowed=false;
		isExited=false;
	}

	void Update()
	{

	}
}
