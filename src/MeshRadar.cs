using UnityEngine;

/// <summary>
/// One radar marker keyed by id at a fixed position. It starts active, with state false.
/// </summary>
[System.Serializable]
public class StoredBlipData
{
	public int BlipID;
	public Vector3 BlipPos;
	public int BlipColor;
	public bool BlipActive;
	public bool BlipState;
	public GameObject BlipObject;
	
	public StoredBlipData(int inBlipID, Vector3 inBlipPos, int inBlipColor, GameObject inBlipObject)
	{
		BlipID = inBlipID;
		BlipPos = inBlipPos;
		BlipColor = inBlipColor;
		BlipState = false;
		BlipObject = inBlipObject;
        BlipActive = true;
	}
}

/// <summary>
/// Holds a Transform rather than a copied position, so the marker follows a moving object.
/// </summary>
[System.Serializable]
public class StoredBlipDataCPU
{
	public Transform BlipPos;
	public int BlipColor;
	public GameObject BlipObject;
	
	public StoredBlipDataCPU(Transform t, int inBlipColor, GameObject inBlipObject)
	{
		BlipPos = t;
		BlipColor = inBlipColor;
		BlipObject = inBlipObject;
	}
}
