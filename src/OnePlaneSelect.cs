/*
 * Data filled in the editor for one selectable plane: the prefab to spawn, its UI name and preview
 * sprite, the ID saved to disk, and the level needed to unlock it.
 */
using UnityEngine;

public class OnePlaneSelect : MonoBehaviour 
{
	public Transform PlanePrefab;
	public string PlaneNameUI;
	public string PlaneNameID;
	public string PreviewSpriteName;
	public string GoNameInHangareNameUI;
	public int NeedLevelPassedForUnlock;

}
