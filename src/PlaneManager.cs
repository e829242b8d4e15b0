/*
 * Keeps the plane lists for each game mode as set in the inspector, decides unlocks from
 * StarManager star counts, and stores the selected plane for each mode. Saving turns the
 * selections into comma-separated integers, encodes them as UTF-8 Base64, XORs characters with a
 * repeating key at sampled positions, URL-escapes the result and writes it to one PlayerPrefs key.
 * Loading reverses those steps and pads the list to one entry per GamemodeManager mode, so Start
 * has to run LoadGameState before selections are read or changed. UpdatePlaneMenu copies lock
 * state and icon names into the UI lists by plane index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using UnityEngine;

[Serializable]
public class PlaneInfo
{
    public string LocalizedName;
    public string IconName;

    public int ReqStars;
    /// <summary>
    /// A negative value compares ReqStars with the total stars over all modes; zero or more selects
    /// that mode's star count.
    /// </summary>
    public int ReqStarsModeID;
}

[Serializable]
public class PlaneMode
{
	/// <summary>
	/// Indexed by plane ID within the mode.
	/// </summary>
	public List <PlaneInfo> GetPlane = new List <PlaneInfo>();
}

[Serializable] 
public class PlaneSaveInfo
{
    public int SelectedPlane { get; set; }
}

public class PlaneManager : MonoBehaviour
{
    public static PlaneManager Instance;
	public List<PlaneMode> PlaneData = new List<PlaneMode>();
    /// <summary>
    /// Indexed by mode ID; after LoadGameState it holds one entry per mode, and GetSelectedPlane
    /// and EquipSelectedPlane need that entry to exist.
    /// </summary>
    private List<PlaneSaveInfo> PlaneSaveData = new List<PlaneSaveInfo>();
	private string EncryptionKey = "<ENCRYPTION_KEY>";
	/// <summary>
	/// Caps the number of characters XORed at about 500 for long strings, by XORing only every
	/// step-th character.
	/// </summary>
	private int IterationLimit = 500;

    public List<UILabel> PlaneLabels = new List<UILabel>();
    public List<UISprite> PlaneIcons = new List<UISprite>();
    public List<UISprite> PlaneLockIcons = new List<UISprite>();
    public List<UILabel> StarReqLabels = new List<UILabel>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        LoadGameState();
    }

    public void ClearSaveData()
    {
        PlaneSaveData.Clear();
    }

    public void UpdatePlaneMenu()
    {
        int ModeID = GamemodeManager.Instance.CurrentGamemode;

        // A mode with no planes leaves the menu untouched; otherwise the lock icon and icon lists,
        // and the mode's plane list, need at least as many entries as PlaneLabels.
        if (PlaneData[ModeID].GetPlane.Count <= 0) return;

        for (int i = 0; i < PlaneLabels.Count; i++)
        {
            PlaneLockIcons[i].enabled = !IsPlaneUnlocked(ModeID, i);
            PlaneIcons[i].spriteName = PlaneData[ModeID].GetPlane[i].IconName;
        }
    }

    public int GetSelectedPlane(int ModeID) 
	{
        return PlaneSaveData[ModeID].SelectedPlane;
	}	

    public bool IsPlaneUnlocked(int ModeID, int PlaneID)
    {
        if (PlaneData.Count < 0) return false;

        PlaneInfo TempInfo = PlaneData[ModeID].GetPlane[PlaneID];

        if (TempInfo.ReqStarsModeID >= 0)
        {
            // Unlocked once collected stars reach the requirement, so a requirement of 10 with 10
            // collected counts as unlocked.
            if (TempInfo.ReqStars <= StarManager.Instance.TotalCollectedStarCountMode[TempInfo.ReqStarsModeID]) return true;
        }
        else
        {
            if (TempInfo.ReqStars <= StarManager.Instance.TotalCollectedStarCount) return true;
        }

        return false;
    }

    public int StarsNeededToUnlockPlane(int ModeID, int PlaneID)
    {
        if (PlaneData.Count < 0) return -1;

        PlaneInfo TempInfo = PlaneData[ModeID].GetPlane[PlaneID];

        if (TempInfo.ReqStarsModeID >= 0)
        {
            // Positive is the shortfall, zero or less means unlocked: a requirement of 10 with 7
            // collected returns 3.
            return TempInfo.ReqStars - StarManager.Instance.TotalCollectedStarCountMode[TempInfo.ReqStarsModeID];
        }
        else
        {
            return TempInfo.ReqStars - StarManager.Instance.TotalCollectedStarCount;
        }
    }

    public void EquipSelectedPlane(int ModeID, int PlaneID, bool WasNotPlayerAction = false)
	{
        if (PlaneData.Count < 0)
        {
            return;
        }
		
		if(PlaneData[ModeID].GetPlane.Count <= 0)
		{
			return;
		}
		
		PlaneInfo TempInfo = PlaneData[ModeID].GetPlane[PlaneID];

        // A locked plane is ignored without any message; an unlocked one is stored and saved at
        // once.
        if (IsPlaneUnlocked(ModeID, PlaneID))
		{
            PlaneSaveData[ModeID].SelectedPlane = PlaneID;
			SaveGameState();
		}
	}

    public int GetTotalPlanesUnlockedMode(int ModeID)
    {
        if (PlaneData.Count < 0) return -1;

        int Out = 0;

        for (int i = 0; i < PlaneData[ModeID].GetPlane.Count; i++)
        {
            // Uses the same unlock rule as IsPlaneUnlocked, counted over one mode.
            int ModeStar = PlaneData[ModeID].GetPlane[i].ReqStarsModeID;
            int ReqStar = PlaneData[ModeID].GetPlane[i].ReqStars;

            if (ModeStar >= 0)
            {
                if (StarManager.Instance.TotalCollectedStarCountMode[ModeStar] >= ReqStar)
                {
                    Out++;
                }
            }
            else if (StarManager.Instance.TotalCollectedStarCount >= ReqStar)
            {
                Out++;
            }
        }

        return Out;
    }

    public int GetTotalPlanesMode(int ModeID)
    {
        return PlaneData[ModeID].GetPlane.Count;
    }

    public int GetTotalPlanesUnlocked()
    {
        int Out = 0;

        // Walks GamemodeManager's mode count, so PlaneData needs at least that many modes.
        for (int i = 0; i < GamemodeManager.Instance.ModeInfo.Count; i++)
        {
            for (int j = 0; j < PlaneData[i].GetPlane.Count; j++)
            {
                int ModeStar = PlaneData[i].GetPlane[j].ReqStarsModeID;
                int ReqStar = PlaneData[i].GetPlane[j].ReqStars;

                if (ModeStar >= 0)
                {
                    if (StarManager.Instance.TotalCollectedStarCountMode[ModeStar] >= ReqStar)
                    {
                        Out++;
                    }
                }
                else if (StarManager.Instance.TotalCollectedStarCount >= ReqStar)
                {
                    Out++;
                }
            }
        }

        return Out;
    }

    public int GetTotalPlanes()
    {
        int Out = 0;

        for (int i = 0; i < GamemodeManager.Instance.ModeInfo.Count; i++)
        {
            Out += PlaneData[i].GetPlane.Count;
        }

        return Out;
    }

    /// <summary>
    /// Selections 2, 0, 1 become "2,0,1"; a null entry is written as 0, and the invariant culture
    /// keeps the digits the same on every device locale.
    /// </summary>
    private string SerializeSaveData(List<PlaneSaveInfo> SaveData)
    {
        StringBuilder Out = new StringBuilder();

        for (int i = 0; i < SaveData.Count; i++)
        {
            if (i > 0) Out.Append(',');
            int Value = SaveData[i] != null ? SaveData[i].SelectedPlane : 0;
            Out.Append(Value.ToString(CultureInfo.InvariantCulture));
        }

        return Out.ToString();
    }

    private List<PlaneSaveInfo> DeserializeSaveData(string Data)
    {
        List<PlaneSaveInfo> Out = new List<PlaneSaveInfo>();

        // Empty data gives an empty list, which LoadGameState then pads with defaults.
        if (string.IsNullOrEmpty(Data)) return Out;

        string[] Parts = Data.Split(',');

        for (int i = 0; i < Parts.Length; i++)
        {
            int Value;
            if (!int.TryParse(Parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out Value))
            {
                // Any piece that is not an integer fails the whole load, so "2,,1" throws for
                // index 1.
                throw new SerializationException("Invalid plane save entry at index " + i);
            }

            PlaneSaveInfo Info = new PlaneSaveInfo();
            Info.SelectedPlane = Value;
            Out.Add(Info);
        }

        return Out;
    }
	
	public void LoadGameState()
	{
        PlaneSaveData.Clear();
		try
		{
			string encryptedSaveData = PlayerPrefs.GetString("PlaneManagerSaveData", string.Empty);
			
			if (encryptedSaveData != string.Empty)
			{
				// Undoes the EscapeURL step done by SaveGameState.
				encryptedSaveData = WWW.UnEscapeURL(encryptedSaveData);

				// Decrypt the save info with a simple XOR algorithm
				var iterationStep = encryptedSaveData.Length < this.IterationLimit ? 1 : Mathf.FloorToInt(encryptedSaveData.Length / this.IterationLimit);
				// The division is an integer one, so CeilToInt never rounds up here.
				var iterationCount = Mathf.CeilToInt(encryptedSaveData.Length / iterationStep);

				var sbDecryptedData = new StringBuilder(encryptedSaveData);
				// XORing a character twice with the same key character restores it, and XOR keeps
				// the length, so this loop reaches exactly the positions the save loop changed.
				// Example: 1200 characters give step 2 and 600 passes over characters 0, 2 and so
				// on up to 1198; 40 characters give step 1 and every character.
				for (int i = 0; i < iterationCount; ++i)
				{
					sbDecryptedData[i * iterationStep] = System.Convert.ToChar(encryptedSaveData[i * iterationStep] ^ System.Convert.ToChar(EncryptionKey[i * iterationStep % EncryptionKey.Length]));
				}

				var decryptedData = sbDecryptedData.ToString();

				if (decryptedData != string.Empty)
				{
					try
					{
						string serializedData = Encoding.UTF8.GetString(System.Convert.FromBase64String(decryptedData));

						try
						{
							// Assigned only on success; a Base64 or parse failure is logged and
							// leaves the list empty, so every mode falls back to plane 0.
							PlaneSaveData = DeserializeSaveData(serializedData);
						}
						catch (SerializationException ex)
						{
							Debug.Log("Plane Load data serialized failed! Reason " + ex.Message);
						}
					}
					catch (System.FormatException ex)
					{
						Debug.Log("Saved planes are corrupted! String after decryption was not Base64 format! " + ex.Message);
					}
				}
			}
		}
		catch (PlayerPrefsException ex)
		{
			Debug.Log("Failed to load PlayerPrefs! Reason: " + ex.Message);
		}

        // Keeps saved entries up to the mode count, drops extras and fills the rest with plane 0:
        // saved "3,1" with three modes gives 3, 1, 0.
        List<PlaneSaveInfo> TempList = new List<PlaneSaveInfo>();

        for (int i = 0; i < GamemodeManager.Instance.ModeInfo.Count; i++)
        {
            TempList.Add(new PlaneSaveInfo());

            // True when index i exists in the loaded data, since TempList.Count is i + 1 at this
            // point.
            if (PlaneSaveData.Count >= TempList.Count)
            {
                TempList[i] = PlaneSaveData[i];
            }
        }

        PlaneSaveData = TempList;
	}
		
	/// <summary>
	/// An empty selection list serializes to an empty string, so nothing is written and any earlier
	/// saved value stays in PlayerPrefs.
	/// </summary>
	public void SaveGameState()
	{
		//Prepare data to encrypt
		try
		{
			string serializedData = SerializeSaveData(PlaneSaveData);

			try
			{
				//Encode to a base64 string so Unity doesn't mess it up when is handling it.
				string dataToEncrypt = string.Empty;
				try
				{
					dataToEncrypt = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(serializedData));
				}
				catch (FormatException ex)
				{
					Debug.Log("Save data is corrupted! It was not possible to convert it to Base64 format!" + ex.Message);
				}

				if (dataToEncrypt != string.Empty)
				{
					// Same step and count rule as LoadGameState, which that method depends on to
					// undo this pass.
					var iterationStep = dataToEncrypt.Length < this.IterationLimit ? 1 : Mathf.FloorToInt(dataToEncrypt.Length / this.IterationLimit);
					var iterationCount = Mathf.CeilToInt(dataToEncrypt.Length / iterationStep);

					var sbEncryptedData = new StringBuilder(dataToEncrypt);					
					for (int i = 0; i < iterationCount; ++i)
					{
						sbEncryptedData[i * iterationStep] = System.Convert.ToChar(dataToEncrypt[i * iterationStep] ^ System.Convert.ToChar(EncryptionKey[i * iterationStep % EncryptionKey.Length]));
					}

					var encryptedData = sbEncryptedData.ToString();
					// XOR can produce characters outside the Base64 set, and escaping stores them
					// as plain text until LoadGameState unescapes them.
					encryptedData = WWW.EscapeURL(encryptedData);

					PlayerPrefs.SetString("PlaneManagerSaveData", encryptedData);
				}
			}
			catch (PlayerPrefsException ex)
			{
				Debug.Log("Failed to sae to PlayerPrefs! Reason: " + ex.Message);
			}
		}
		catch (SerializationException ex)
		{
			Debug.Log("Save data serialized failed! Reason: " + ex.Message);
		}	
	}
}
