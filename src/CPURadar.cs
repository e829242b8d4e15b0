/*
 * A Unity component that holds one private flag; its Start and Update bodies are empty.
 */
using UnityEngine;

public class CPURadar : MonoBehaviour 
{
	bool blipSeted;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
