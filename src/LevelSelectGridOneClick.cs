using UnityEngine;



/// <summary>
/// Holds no behaviour; the empty Start and Update are still called by Unity.
/// </summary>
public class LevelSelectGridOneClick : MonoBehaviour
{
 

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
