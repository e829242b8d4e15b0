/*
 * Destroys its own GameObject AfterSeconds seconds after Start, five by default, through a
 * coroutine wait.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterTime : MonoBehaviour 
{
	public float AfterSeconds=5;

	void Start () 
	{
		StartCoroutine(DestryMe(AfterSeconds));
	}

	IEnumerator DestryMe(float sec)
	{
		yield return new WaitForSeconds(sec);
		Destroy(transform.gameObject);
	}
}
