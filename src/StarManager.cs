using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Best star rating (0 to 3) and the number of attempts of one level.
/// </summary>
[System.Serializable]
public class LevelSaveInfo
{
	public int LevelStarRating;
	public int LevelAttempts;
}

/// <summary>
/// One entry per level of a game mode, indexed by level.
/// </summary>
[System.Serializable]
public class ModeSaveInfo
{
	public List<LevelSaveInfo> LevelData = new List<LevelSaveInfo>();
}

/// <summary>
/// Star ratings and attempts per mode and level, sized from GamemodeManager.ModeInfo in Start, and
/// the star totals worked out from them (3 possible a level).
/// </summary>
public class StarManager : MonoBehaviour 
{
	public static StarManager Instance;

	public List<ModeSaveInfo> SaveData = new List<ModeSaveInfo>();
	public int[] TotalCollectedStarCountMode = new int[0];
	public int[] TotalPossibleStarCountMode = new int[0];
	public int TotalCollectedStarCount;

	string PrefsNameSaveData = "StarManagerSaveData";

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		LoadGameState();
	}

	/// <summary>
	/// Keeps the best rating, so a worse run never lowers it, then recounts and saves.
	/// </summary>
	public void UpdateStarRating(int ModeID, int LevelID, int Stars)
	{
		LevelSaveInfo Level = SaveData[ModeID].LevelData[LevelID];

		if(Stars > Level.LevelStarRating)
			Level.LevelStarRating = Stars;

		CountStars();
		SaveGameState();
	}

	/// <summary>
	/// Plain text: modes split by '|', levels by ',', each level "rating:attempts", e.g.
	/// "3:5,1:2|0:0".
	/// </summary>
	public void SaveGameState()
	{
		StringBuilder Out = new StringBuilder();

		for(int i = 0; i < SaveData.Count; i++)
		{
			if(i > 0) Out.Append('|');

			for(int j = 0; j < SaveData[i].LevelData.Count; j++)
			{
				if(j > 0) Out.Append(',');
				Out.Append(SaveData[i].LevelData[j].LevelStarRating.ToString(CultureInfo.InvariantCulture));
				Out.Append(':');
				Out.Append(SaveData[i].LevelData[j].LevelAttempts.ToString(CultureInfo.InvariantCulture));
			}
		}

		PlayerPrefs.SetString(PrefsNameSaveData, Out.ToString());
	}

	/// <summary>
	/// Makes one entry per mode and level of ModeInfo; saved values are kept by index, missing or
	/// unreadable ones stay 0 and extra ones are dropped.
	/// </summary>
	public void LoadGameState()
	{
		string[] Modes = PlayerPrefs.GetString(PrefsNameSaveData, string.Empty).Split('|');

		SaveData = new List<ModeSaveInfo>();

		for(int i = 0; i < GamemodeManager.Instance.ModeInfo.Count; i++)
		{
			ModeSaveInfo Mode = new ModeSaveInfo();
			string[] Levels = i < Modes.Length ? Modes[i].Split(',') : new string[0];

			for(int j = 0; j < GamemodeManager.Instance.ModeInfo[i].TotalLevels; j++)
			{
				LevelSaveInfo Level = new LevelSaveInfo();

				if(j < Levels.Length)
				{
					string[] Parts = Levels[j].Split(':');
					if(Parts.Length == 2)
					{
						int.TryParse(Parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out Level.LevelStarRating);
						int.TryParse(Parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out Level.LevelAttempts);
					}
				}

				Mode.LevelData.Add(Level);
			}

			SaveData.Add(Mode);
		}

		CountStars();
	}

	void CountStars()
	{
		TotalCollectedStarCountMode = new int[SaveData.Count];
		TotalPossibleStarCountMode = new int[SaveData.Count];
		TotalCollectedStarCount = 0;

		for(int i = 0; i < SaveData.Count; i++)
		{
			foreach(LevelSaveInfo Level in SaveData[i].LevelData)
			{
				TotalCollectedStarCountMode[i] += Level.LevelStarRating;
			}

			TotalPossibleStarCountMode[i] = SaveData[i].LevelData.Count * 3;
			TotalCollectedStarCount += TotalCollectedStarCountMode[i];
		}
	}
}
