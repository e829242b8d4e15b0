	/*
	 * Moves a CPU opponent along its waypoints. SetData must come first to supply the list and a
	 * speed multiplier. StartCPU runs a coroutine that, for each waypoint in order, makes it the
	 * current target and checks once a second until the CPU is within 10 units. Meanwhile Update
	 * steps the position toward the target while isAllowMoveCPU is set, and always eases the
	 * rotation toward it. After the last waypoint the target stays set, so the CPU keeps heading
	 * to it.
	 */
	using UnityEngine;
	using System.Collections;
using System.Collections.Generic;

public class OneCPUController : MonoBehaviour 
{
	/// <summary>
	/// Multiplies each waypoint's lerpSpeed; it stays 1 until SetData runs.
	/// </summary>
	private	float speedForPlane=1;

	[Header("For debug")]
	public bool isAllowMoveCPU = false;

	public GameObject MarkRedObj;

	List<CPUwaypoint> wayList;//list of waypoints

	public 	void SetData(CpuLevelSettings levelSettings, float _speedForPlane)
	{
		wayList = levelSettings.CPUwaypoints;
		speedForPlane=_speedForPlane;
	}

	public void StartCPU()
	{
		StartCoroutine(Refresh());
		isAllowMoveCPU=true;
	}

	IEnumerator Refresh()
	{
		foreach (CPUwaypoint one in wayList) 
		{
			//CPU move to one waypoint
			yield return StartCoroutine( RefreshDistance(transform.gameObject,   one.CPUPoint ,    one.lerpSpeed));	 
		}

	}

	//do one wayway
		IEnumerator RefreshDistance(GameObject oneCPU,  Transform toTransform, float speed)
		{
			if(!oneCPU)
				yield return null;

			// Setting these fields is what redirects the movement in Update; this coroutine only
			// waits for arrival.
			newTransform = toTransform;
			newSpeed = speed;

			// Seeded above the 10-unit threshold so the loop runs at least once. Because the check
			// runs once a second, an arrival is noticed up to a second late.
			newDistance = 1000;//big

			while(newDistance>=10)
			{
				yield return new WaitForSeconds(1);			 
						newDistance =Vector3.Distance(oneCPU.transform.position, toTransform.position);
			}

			Debug.Log("MoveCpu : finished one point distance <10F");
			yield return null;
		}

		void UpdateCPUmove()
		{
			if(!newTransform)
				return;

			// The step per frame is lerpSpeed × speedForPlane × deltaTime. For example, 20 × 1.5
			// at 60 fps gives 0.5 units a frame, 30 units a second, and the move never passes the
			// target.
			transform.position = Vector3.MoveTowards(transform.position,newTransform.position,newSpeed *speedForPlane* Time.deltaTime);
		}

		Transform newTransform;
		float newSpeed;
		float newDistance;

		void UpdateLooKat()
		{
			if(!newTransform)
				return;

			Quaternion targetRotation = Quaternion.LookRotation(newTransform.position - transform.position); 

			// A factor of deltaTime × 3 closes about 5% of the remaining turn each frame at 60
			// fps.
			transform.rotation =	Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 3);

		}

	// =========== 
	// public funcs
	//=======
	//

	public void Kill()
	{
		// Stops movement and the waypoint coroutines before the object is destroyed.
		isAllowMoveCPU = false;
		StopAllCoroutines();

		Destroy(transform.gameObject); //for remover
		Destroy(this);
	}

	public void ShowRedMark()
	{
		if(MarkRedObj)
		{
			MarkRedObj.SetActive(true);
		}
	}

	public void HideRedMark()
	{
		if(MarkRedObj)
		{
			MarkRedObj.SetActive(false);
		}
	}

		void Update () 
		{
		if (this.isAllowMoveCPU) 
		{
			this.UpdateCPUmove();
		}
			// Outside the isAllowMoveCPU check, so the CPU keeps turning toward its target even
			// while movement is off.
			this.UpdateLooKat();
				
		}

	void Start()
	{

	}

}
