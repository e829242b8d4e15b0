using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Markers on the map; a cleared level hides them.
/// </summary>
public class MapIconManager : MonoBehaviour
{
	public static MapIconManager Instance;

	public List<GameObject> Markers = new List<GameObject>();

	public void ResetMarkers()
	{
		foreach(GameObject marker in Markers)
		{
			if(marker)
				marker.SetActive(false);
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
