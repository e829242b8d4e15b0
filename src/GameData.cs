using UnityEngine;

/// <summary>
/// Saved progress shared by the menus: the controls choice ("controls_2": 0 not chosen yet,
/// 1 joystick, 2 tilt), the last unlocked level, and the stars of the last run. Star ratings
/// themselves are kept by StarManager.
/// </summary>
public class GameData : MonoBehaviour 
{
	public static GameData Instance;

	string PrefsNameControls = "controls_2";
	string PrefsNameLastUnlockedLevel = "LastUnlockedLevel";

	// stars of the last passed run, for the passed window
	int starsOnCurrentLevel;
	// set by every UnlockLevel: did it add to CtrlPlayerSelect's unlocked planes
	bool isNewPlaneUnlocked;

	void Awake()
	{
		Instance = this;
	}

	public int GetControls()
	{
		return PlayerPrefs.GetInt(PrefsNameControls, 0);
	}

	/// <summary>
	/// Saves the choice and switches Persistent's tilt flag with it; only 2 is tilt.
	/// </summary>
	public void SetControls(int val)
	{
		PlayerPrefs.SetInt(PrefsNameControls, val);

		if(Persistent.Instance)
			Persistent.Instance.isAccelerometerControls = (val == 2);
		else
			Debug.LogError("Persistent.Instance == null");
	}

	/// <summary>
	/// Levels are counted from 0, and level 0 is always open.
	/// </summary>
	public int GetLastUnlockedLevel()
	{
		return PlayerPrefs.GetInt(PrefsNameLastUnlockedLevel, 0);
	}

	/// <summary>
	/// Never goes past the last level of the current mode and never lowers what is saved. E.g. with
	/// 10 levels, passing level 9 asks for 10 and 9 stays.
	/// </summary>
	public void UnlockLevel(int LevelID)
	{
		int planesBefore = GetUnlockedPlanesCount();

		LevelID = Mathf.Min(LevelID, GetLevelAllCount() - 1);

		if(LevelID > GetLastUnlockedLevel())
		{
			PlayerPrefs.SetInt(PrefsNameLastUnlockedLevel, LevelID);
		}

		isNewPlaneUnlocked = GetUnlockedPlanesCount() > planesBefore;
	}

	/// <summary>
	/// True when the last UnlockLevel made one more plane selectable.
	/// </summary>
	public bool IsNewPlaneUnloced()
	{
		return isNewPlaneUnlocked;
	}

	public int GetLevelAllCount()
	{
		return GamemodeManager.Instance.ModeInfo[GamemodeManager.Instance.CurrentGamemode].TotalLevels;
	}

	public int GetStarsOnLevel(int LevelID)
	{
		return StarManager.Instance.SaveData[GamemodeManager.Instance.CurrentGamemode].LevelData[LevelID].LevelStarRating;
	}

	/// <summary>
	/// Stars collected in the current mode.
	/// </summary>
	public int GetCurrentStars()
	{
		return StarManager.Instance.TotalCollectedStarCountMode[GamemodeManager.Instance.CurrentGamemode];
	}

	public void SetStarsOnCurrentLevel(int val)
	{
		starsOnCurrentLevel = val;
	}

	public int GetStarsOnCurrentLevel()
	{
		return starsOnCurrentLevel;
	}

	int GetUnlockedPlanesCount()
	{
		if(CtrlPlayerSelect.Ins)
			return CtrlPlayerSelect.Ins.GetUnlockedPlanesCount();

		Debug.LogError("CtrlPlayerSelect.Ins == null");
		return 0;
	}
}
