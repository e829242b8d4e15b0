using UnityEngine;

/// <summary>
/// Registers this object's transform with the radar when it starts.
/// </summary>
public class AddToRadar : MonoBehaviour 
{
	private void AddToRadarMe()
	{
		if(MeshRadar.Instance)
		{
			// Done in Start, so it runs after the Awake calls of objects loaded with the scene.
			MeshRadar.Instance.SetCPU(transform);
		}
		else
		{
			Debug.LogError("AddToRadar : MeshRadar.Instance == null");
		}
		
		Debug.Log("CPU : prep[are add to radar... ");
	}
	
	
	// Use this for initialization
	void Start () 
	{
		AddToRadarMe();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
