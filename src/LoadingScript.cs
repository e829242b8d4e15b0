/*
 * Counts launches in PlayerPrefs under "numLoads", then loads build-index scene 1 asynchronously,
 * showing WndCtrl's loading overlay until the load finishes and logging an error when WndCtrl is
 * missing.
 */
using System.Collections;
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	void Start()
	{
		int numLoads = PlayerPrefs.GetInt("numLoads", 0);
		numLoads++;
		PlayerPrefs.SetInt("numLoads", numLoads);

		StartCoroutine(LoadMainGame());	
	}

	IEnumerator LoadMainGame()
	{
		Debug.Log("LoadMainGame");

		if(WndCtrl.Instance) WndCtrl.Instance.ShowLoadingOverlay(true);
		else Debug.LogError ("LoadMainGame WndCtrl.Instance == null");
		AsyncOperation LoadAsync = Application.LoadLevelAsync(1);
		yield return LoadAsync;

		if(WndCtrl.Instance) WndCtrl.Instance.ShowLoadingOverlay(false);
		else Debug.LogError ("LoadMainGame WndCtrl.Instance == null");
	}
}
