using System.Collections;
using UnityEngine;

/// <summary>
/// The planes standing in the hangar, one child each; only the current plane's child is shown.
/// </summary>
public class HangarPlanesCtrl : MonoBehaviour
{
	public static HangarPlanesCtrl Instance;

	public void Refresh()
	{
		if(!CtrlPlayerSelect.Ins)
		{
			Debug.LogError("HangarPlanesCtrl : CtrlPlayerSelect.Ins == null");
			return;
		}

		OnePlaneSelect current = CtrlPlayerSelect.Ins.GetCurrent();
		if(!current)
			return;

		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(child.name == current.GoNameInHangareNameUI);
		}
	}

	void Awake()
	{
		Instance = this;
	}

	// CtrlPlayerSelect reads the saved plane in its own Start, so show it a frame later
	IEnumerator Start()
	{
		yield return null;
		Refresh();
	}
}
