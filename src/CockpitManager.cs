using UnityEngine;

/// <summary>
/// The cockpit view of the cockpit plane, shown while that plane flies, and its fuel.
/// </summary>
public class CockpitManager : MonoBehaviour
{
	public static CockpitManager Instance;

	public GameObject CockpitObj;
	public float FuelLevel = 100f;

	public void ShowCockpit(bool isShow)
	{
		if(CockpitObj)
			CockpitObj.SetActive(isShow);
		else
			Debug.LogError("CockpitManager : CockpitObj == null");
	}

	void Awake()
	{
		Instance = this;
	}

	// the cockpit view goes with its plane
	void Update()
	{
		if(CockpitObj && CockpitObj.activeSelf && !Cockpit_PlaneScript.Instance)
			ShowCockpit(false);
	}
}
