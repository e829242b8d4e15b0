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

	// the level each hint of Tutorials and TutorialsCockpit belongs to (-1: none)
	public List<int> TutorialsLevel = new List<int>();
	public List<int> TutorialsCockpitLevel = new List<int>();

	/// <summary>
	/// A level starts: the hints of that level and of the mode's plane type show, the others hide.
	/// </summary>
	public void ShowTutorials(int Level, int Type)
	{
		ClearTutorials(-1);

		List<GameObject> list = Type == 2 ? TutorialsCockpit : Tutorials;
		List<int> levels = Type == 2 ? TutorialsCockpitLevel : TutorialsLevel;
		for(int i = 0; i < list.Count && i < levels.Count; i++)
		{
			if(list[i] && levels[i] == Level)
				list[i].SetActive(true);
		}
	}

	public void RemoveTutorial(int TutorialID, int Type = 1)
	{
		Hide(Type == 2 ? TutorialsCockpit : Tutorials, TutorialID);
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
		Hide(SuperBottomMessages, MessageID);
	}

	// ids with no hint object are skipped
	void Hide(List<GameObject> list, int ID)
	{
		if(ID >= 0 && ID < list.Count && list[ID])
			list[ID].SetActive(false);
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
