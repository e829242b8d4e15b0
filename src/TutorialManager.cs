using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hint objects by id. Type 1 hints belong to Motorcycle_Controller, type 2 to Cockpit_PlaneScript
/// (as GamemodeInfo.PlaneType).
/// </summary>
public class TutorialManager : MonoBehaviour 
{
	public static TutorialManager Instance;

	public List<GameObject> Tutorials = new List<GameObject>();
	public List<GameObject> TutorialsCockpit = new List<GameObject>();
	public List<GameObject> SuperBottomMessages = new List<GameObject>();

	/// <summary>
	/// A level starts: its hints (OneLevelSettings.TutorialIDs) of the mode's plane type show, the others hide.
	/// </summary>
	public void ShowTutorials(List<int> TutorialIDs, int Type)
	{
		ClearTutorials(-1);

		List<GameObject> list = Type == 2 ? TutorialsCockpit : Tutorials;
		foreach(int ID in TutorialIDs)
		{
			SetShown(list, ID, true);
		}
	}

	public void RemoveTutorial(int TutorialID, int Type = 1)
	{
		SetShown(Type == 2 ? TutorialsCockpit : Tutorials, TutorialID, false);
	}

	// -1 hides every hint and bottom message
	public void ClearTutorials(int Type)
	{
		if(Type == -1 || Type == 1)
			HideAll(Tutorials);

		if(Type == -1 || Type == 2)
			HideAll(TutorialsCockpit);

		if(Type == -1)
			HideAll(SuperBottomMessages);
	}

	public void RemoveSuperBottomMessage(int MessageID)
	{
		SetShown(SuperBottomMessages, MessageID, false);
	}

	// ids with no hint object are skipped
	void SetShown(List<GameObject> list, int ID, bool Shown)
	{
		if(ID >= 0 && ID < list.Count && list[ID])
			list[ID].SetActive(Shown);
	}

	void HideAll(List<GameObject> list)
	{
		foreach(GameObject one in list)
		{
			if(one)
				one.SetActive(false);
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
