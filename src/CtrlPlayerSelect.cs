/*
 * Keeps the player's plane selection and spawns the chosen plane. Awake publishes the instance
 * through Ins. Start restores the current plane by matching the PlaneNameID string stored in
 * PlayerPrefs against PlanesList, and falls back to DefaultPlane. A plane counts as locked by
 * comparing its unlock level with GameData's last unlocked level, and OnPlaneSelect refuses locked
 * planes. InstancePlane spawns either the level's forced plane or the current one at the scene's
 * player start. The spawned object is kept so that GetPlayerTransform and DestroyOldPlane can act
 * on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CtrlPlayerSelect : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the instance that woke last; other scripts reach the selector through this
	/// field.
	/// </summary>
	public static CtrlPlayerSelect Ins;

	//public ==
	// for editor 
	public List<OnePlaneSelect> PlanesList = new List<OnePlaneSelect>();

	[Space(10)]
	public OnePlaneSelect DefaultPlane;

	//privates
	OnePlaneSelect currentPlane;
	GameObject InstancedPlayer;
	/// <summary>
	/// The PlayerPrefs key under which the selected plane's PlaneNameID string is stored.
	/// </summary>
	string PrefsNameCurrentPlane = "KeyCurrentPlane";


	//
	//public funcs
	//
	///
	public void InstancePlane()
	{
		Transform t = SceneLevelsSwitcher.Ins.GetPlayerStart();

		bool ISNeedSpecificPlane = false;
		OnePlaneSelect specificPlane = null;

		if(SceneLevelsSwitcher.Ins)
			{
				ISNeedSpecificPlane = SceneLevelsSwitcher.Ins.CurentLevel.ISNeedSpecificPlane;
				specificPlane = SceneLevelsSwitcher.Ins.CurentLevel.SpecificPlane;
			}
			else{
				Debug.Log("InstancePlane : SceneLevelsSwitcher.Ins == null ");
			}
		

			//instance by planes or force
			if(ISNeedSpecificPlane && specificPlane)
			{
				// The level's forced plane is used only when the level both asks for it and
				// assigns one. For example, ISNeedSpecificPlane true with SpecificPlane unset
				// falls back to currentPlane.
				InstancedPlayer = (Instantiate(specificPlane.PlanePrefab,t.position,t.rotation) as  Transform).gameObject;
			}
			else{
				InstancedPlayer = (Instantiate(currentPlane.PlanePrefab,t.position,t.rotation) as  Transform).gameObject;
			}

	}

	public void DestroyOldPlane()
	{
		if(InstancedPlayer)
		{
			Destroy(InstancedPlayer);
		}

		// Cleared so that a later GetPlayerTransform logs an error and returns null until
		// InstancePlane runs again.
		InstancedPlayer =null;

	}

	public Transform GetPlayerTransform()
	{
		if(InstancedPlayer!=null)
		 return InstancedPlayer.transform;

		Debug.LogError("InstancedPlayer == null");
		return null;
	}

	public int GetPlanesCount()
	{
		return PlanesList.Count;
	}

	/// <summary>
	/// Counts the planes that GetIsLocked reports as open. With last unlocked level 2 and
	/// requirements 0, 2 and 5, the count is 2.
	/// </summary>
	public int GetUnlockedPlanesCount()
	{
		int count = 0;

		foreach (OnePlaneSelect plane in PlanesList) 
		{
			bool IsLocked =	GetIsLocked(plane);
			if(!IsLocked)
				count++;
		}

		return count;
	}

	public  List<OnePlaneSelect>  GetAllPlanes()
	{
		if(PlanesList.Count==0)
		{
			Debug.LogError("CtrlPlayerSelect : GetAllPlanes : PlanesList.Count == 0");
		}

		return PlanesList;
	}

	public OnePlaneSelect GetCurrent()
	{
		if(!currentPlane)
			Debug.LogError("CtrlPlayerSelect : GetCurrent : currentPlane == null");

		return currentPlane;
	}

	public void OnPlaneSelect(OnePlaneSelect p)
	{
		// A locked plane is rejected before anything changes, so neither PlayerPrefs nor
		// currentPlane moves.
		if(GetIsLocked(p))
		{
			Debug.LogWarning("CtrlPlayerSelect : OnPlaneSelect ignore because its blocked");
			return;
		}


		//set to disk
		SaveCurrentPlaneToDisk(p);
		//set to current
		currentPlane = p;

	}

	/// <summary>
	/// A plane is locked when its NeedLevelPassedForUnlock is greater than the last unlocked level.
	/// With last level 3, a plane needing 3 is open and one needing 4 is locked. A null plane logs
	/// an error and counts as unlocked.
	/// </summary>
	public bool GetIsLocked(OnePlaneSelect p)
	{

		if(!p)
		{
			Debug.LogError("!");
			return false;
		}
		//get client max level reached
		int LastLevelUnlocked = 0;

			LastLevelUnlocked = GameData.Instance.GetLastUnlockedLevel();

		if(p.NeedLevelPassedForUnlock>LastLevelUnlocked)//need red block
			return true;//is locked



		return false;
		

	}
		//now i read from disk -- plane how set as current
		void RefershCurrentPlane()
		{
			string currentPlaneNameIDfromDisk = string.Empty;


				currentPlaneNameIDfromDisk= GetCurrentPlaneFromDisk();

			// The loop does not break, so when several planes share the stored ID the last match
			// wins. A null entry returns at once and skips the DefaultPlane fallback below.
			foreach (OnePlaneSelect plane in PlanesList) 
			{
				if(!plane)
				{
					Debug.LogError("plane is NUL in not empty array"); 
					return;
				}

				if(plane.PlaneNameID == currentPlaneNameIDfromDisk)
				{
					currentPlane = plane;
					Debug.Log("Current plane refreshed ok");
				}
			}


			// Reached when the stored ID matches no plane in PlanesList.
			if(currentPlane== null)
			{
				Debug.Log("Current plane refreshed NOT");
				Debug.LogError("currentPlane == null but I can set it for default");
				currentPlane = DefaultPlane;
			}


		}

		//now i save to save current plane for disk
		void SaveCurrentPlaneToDisk(OnePlaneSelect p)
		{
			if(!p)
			{
				Debug.LogError("SaveCurrentPlaneToDisk : Plane == null");
				return;
			}

			if(p.PlaneNameID == string.Empty)
			{
				Debug.LogError("SaveCurrentPlaneToDisk : PlaneNameID empty");
				return;
			}

			// Writes only when the key already exists. GetCurrentPlaneFromDisk creates the key on
			// its first read, and Start triggers that read through RefershCurrentPlane.
			if(PlayerPrefs.HasKey(PrefsNameCurrentPlane))
			{
			PlayerPrefs.SetString(PrefsNameCurrentPlane,p.PlaneNameID);
			}
			else{
			Debug.Log("SaveCurrentPlaneToDisk : HasKey == false, i save default ");
			}
		}
		
		//now i read current plane from disk
		string GetCurrentPlaneFromDisk()
		{
			
			string PlaneNameID =string.Empty;

		// When nothing is stored yet, DefaultPlane's ID is both returned and written, which seeds
		// the key that SaveCurrentPlaneToDisk needs.
		if(PlayerPrefs.HasKey(PrefsNameCurrentPlane))
		{
		PlaneNameID = PlayerPrefs.GetString(PrefsNameCurrentPlane);
		}
		else
		{
			Debug.Log("GetCurrentPlaneFromDisk : HasKey == false, i save default ");
			PlaneNameID = DefaultPlane.PlaneNameID;
			PlayerPrefs.SetString(PrefsNameCurrentPlane,PlaneNameID);//set default
		}

			return PlaneNameID;
		}
	//
	//unity
	//
	void Awake()
	{
		Ins=this;
	}


	void Start () 
	{
		// Restoring here relies on PlanesList and DefaultPlane having been filled in the editor.
		RefershCurrentPlane();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

}
