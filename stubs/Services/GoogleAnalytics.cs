// Stand-in for the Google Analytics plugin: logs each event and screen as one line; no network.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics Instance;

	void Awake()
	{
		Instance = this;
	}

	// Called with 2, 3 or 4 arguments; a missing label logs as "-", a missing value as 0.
	public void LogEvent(string category, string action, string label = null, long value = 0)
	{
		Debug.Log("GoogleAnalytics: event " + category + " / " + action + " / " + (label ?? "-") + " / " + value);
	}

	public void LogScreen(string screen)
	{
		Debug.Log("GoogleAnalytics: screen " + screen);
	}
}
