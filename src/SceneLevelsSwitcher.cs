using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds every level of the world scene; Switch keeps only the requested one active and prepares
/// its loops, hints, star, CPUs and minimap.
/// </summary>
public class SceneLevelsSwitcher : MonoBehaviour 
{
	public static SceneLevelsSwitcher Ins;

	public List<OneLevelSettings> Levels = new List<OneLevelSettings>();
	// the levels of the modes that fly the cockpit plane (GamemodeInfo.PlaneType 2)
	public List<OneLevelSettings> CockpitLevels = new List<OneLevelSettings>();

	public OneLevelSettings CurentLevel
	{get; private set;}

	GameObject SpawnedStar;

	public Transform GetPlayerStart()
	{
		if(CurentLevel.PlayerStart)
			return CurentLevel.PlayerStart;

		Debug.LogError("SceneLevelsSwitcher : GetPlayerStart : PlayerStart == null");
		return null;
	}

	public IEnumerator Switch(int LevelID)
	{
		Debug.Log("SceneLevelsSwitcher : Switch to " + LevelID);

		// gives the UI a frame; the level then wakes in the frame that instances the plane
		yield return null;

		GamemodeManager modes = GamemodeManager.Instance;
		int planeType = modes.ModeInfo[modes.CurrentGamemode].PlaneType;
		List<OneLevelSettings> levels = planeType == 2 ? CockpitLevels : Levels;

		// every level off first, so that the chosen one starts afresh even when it was on
		foreach(OneLevelSettings level in Levels.Concat(CockpitLevels))
		{
			level.gameObject.SetActive(false);
		}
		CurentLevel = levels[LevelID];
		CurentLevel.gameObject.SetActive(true);

		// before the rings' first Update, so that it registers their radar blips
		foreach(LoopScript loop in CurentLevel.GetComponentsInChildren<LoopScript>())
		{
			loop.Reset();
		}

		if(TutorialManager.Instance)
			TutorialManager.Instance.ShowTutorials(CurentLevel.TutorialIDs, planeType);

		SpawnStar();

		bool isPursuit = false;
		CpuLevelSettings cpuSettings = CurentLevel.GetComponentInChildren<CpuLevelSettings>();
		if(cpuSettings)
		{
			cpuSettings.ReScanCPUwayPoints();

			if(CtrlCpuPlayer.Instance)
				CtrlCpuPlayer.Instance.PlayWithCPUS();
			else
				Debug.LogError("CtrlCpuPlayer.Instance == null");

			isPursuit = cpuSettings.ItsPursuitMission;
		}

		if(CtrlPursuit.Ins)
		{
			if(isPursuit)
				CtrlPursuit.Ins.SetEnablePursuit();
			else
				CtrlPursuit.Ins.SetDisablePursuit();
		}
		else
			Debug.LogError("CtrlPursuit.Ins == null");

		if(NewMiniMapCtrl.Instance)
			NewMiniMapCtrl.Instance.OnMapShow();
	}

	// the star of the last level is dropped, the current level gets a new one
	void SpawnStar()
	{
		if(SpawnedStar)
			Destroy(SpawnedStar);

		SpawnedStar = null;

		if(!CurentLevel.StarPlace)
			return;

		if(CtrlPrefabLib.Ins)
			SpawnedStar = CtrlPrefabLib.Ins.GetStar(CurentLevel.StarPlace);
		else
			Debug.LogError("CtrlPrefabLib.Ins == null");
	}

	void Awake()
	{
		Ins = this;
	}
}
