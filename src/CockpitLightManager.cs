/*
 * Keeps cockpit warning lights, looked up by object name in Lights, steady on, off or flashing.
 * SetLightFlash adds a light to both dictionaries, and Update toggles it each time its timer
 * reaches its rate; SetLight removes it from both, which ends any flash.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Warning lights of the cockpit, found by object name. A light is on, off, or flashing.
/// </summary>
public class CockpitLightManager : MonoBehaviour
{
	public static CockpitLightManager Instance;

	public List<GameObject> Lights = new List<GameObject>();

	Dictionary<GameObject, float> FlashRate = new Dictionary<GameObject, float>();
	Dictionary<GameObject, float> FlashTimer = new Dictionary<GameObject, float>();

	public void SetLight(string LightName, bool isOn)
	{
		GameObject light = GetLight(LightName);
		if(!light)
			return;

		FlashRate.Remove(light);
		FlashTimer.Remove(light);
		light.SetActive(isOn);
	}

	// toggles the light every rate seconds until SetLight
	public void SetLightFlash(string LightName, float rate)
	{
		GameObject light = GetLight(LightName);
		if(!light)
			return;

		FlashRate[light] = rate;
		FlashTimer[light] = 0f;
		light.SetActive(true);
	}

	GameObject GetLight(string LightName)
	{
		foreach(GameObject light in Lights)
		{
			// Null entries are skipped; if names repeat, the first match wins.
			if(light && light.name == LightName)
				return light;
		}

		// SetLight and SetLightFlash then return without doing anything.
		Debug.LogError("CockpitLightManager : no light named " + LightName);
		return null;
	}

	void Update()
	{
		foreach(GameObject light in new List<GameObject>(FlashRate.Keys))
		{
			FlashTimer[light] += Time.deltaTime;
			// With rate 0.5 the light flips every half second, so one on-off cycle takes one
			// second; the reset to zero drops any overshoot.
			if(FlashTimer[light] >= FlashRate[light])
			{
				FlashTimer[light] = 0f;
				light.SetActive(!light.activeSelf);
			}
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
