/*
 * Prepares a freshly spawned player plane on Start. It hides the gameplay drop button, registers
 * the GameObject of the first Rigidbody in this object or its children with CtrlPursuit, and tells
 * the child Motorcycle_Controller whether the current level starts in flight or on the ground.
 */
using UnityEngine;

public class OnPlayerInstanced : MonoBehaviour 
{

	void HideDropButtonGamePlay()
	{
		if(GamePlayWnd.Instance)
			GamePlayWnd.Instance.ShowDropButton(false);
	}

	void SetToPursuiotModule()
	{

		Rigidbody playerRigid = GetComponentInChildren<Rigidbody>();
		if(CtrlPursuit.Ins && playerRigid)
			CtrlPursuit.Ins.SetPlayer(playerRigid.gameObject);
		else
			Debug.LogError("trlPursuit.Ins && Rigidbody  == NULL");
	}

	void SetToPlayerLevelSettings()
	{
		// Stays false without SceneLevelsSwitcher, so the plane then starts on the ground.
		bool InFly = false;
		if(SceneLevelsSwitcher.Ins)
			InFly= SceneLevelsSwitcher.Ins.CurentLevel.IsNeedStartInFly;

		Motorcycle_Controller cont =  GetComponentInChildren<Motorcycle_Controller>();
		if(cont)
		{
			if(InFly)
				cont.SetStartInFly();
			if(!InFly)
				cont.SetStartInGround();
		}
		else
			Debug.LogError("!");
	}

	void Start () 
	{
		HideDropButtonGamePlay();
		SetToPursuiotModule();
		SetToPlayerLevelSettings();
	}
	 
	void Update () 
	{
		


			
	}


}
