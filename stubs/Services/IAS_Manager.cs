// Stand-in for the IAS cross-promotion manager: holds the game's store bundle id and logs banner resets; no network.
using UnityEngine;

public class IAS_Manager : MonoBehaviour
{
	public static IAS_Manager Instance;

	public string BundleID = "";

	void Awake()
	{
		Instance = this;
	}

	public void ResetMainBanners()
	{
		Debug.Log("IAS_Manager: main banners reset");
	}
}
