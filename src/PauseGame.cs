using UnityEngine;

/// <summary>
/// Pauses by stopping game time.
/// </summary>
public class PauseGame : MonoBehaviour 
{
	public static PauseGame Instance;

	void Awake()
	{
		Instance = this;
	}

	public void PauseDo()
	{
		Time.timeScale = 0;
	}

	public void UnPause()
	{
		Time.timeScale = 1;
	}

	public bool GetPause()
	{
		return Time.timeScale == 0;
	}
}
