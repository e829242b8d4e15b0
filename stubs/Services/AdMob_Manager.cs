// Stand-in for the AdMob ads manager: keeps whether an interstitial is loaded and logs what would be shown; no network.
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
	public static AdMob_Manager Instance;

	// True while an interstitial is loaded and not yet shown or cancelled.
	public bool IntIsReady { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void LoadInterstitial(bool reload)
	{
		IntIsReady = true;
		Debug.Log("AdMob_Manager: interstitial loaded" + (reload ? " (reload)" : ""));
	}

	public void ShowInterstitial()
	{
		if (!IntIsReady)
		{
			Debug.Log("AdMob_Manager: no interstitial loaded to show");
			return;
		}
		IntIsReady = false;
		Debug.Log("AdMob_Manager: interstitial shown");
	}

	public void CancelInterstitial()
	{
		IntIsReady = false;
		Debug.Log("AdMob_Manager: interstitial cancelled");
	}

	public void HideBanner(bool destroy)
	{
		Debug.Log("AdMob_Manager: banner hidden" + (destroy ? " and destroyed" : ""));
	}
}
