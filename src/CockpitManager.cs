using UnityEngine;

/// <summary>
/// The cockpit view of the cockpit plane and its fuel.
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
}
