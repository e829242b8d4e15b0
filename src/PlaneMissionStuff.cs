/*
 * Plays the plane's mission drops at the ParentWaterDropEffect point. One part is a water effect
 * whose instance is parented there at the end of the frame and lives until stopped, or for a set
 * time. The other is a burst of cargo prefabs spawned in sequence. StopWaterDropEffect stops every
 * coroutine on this component, so it also ends a cargo burst or a timed effect in progress, then
 * destroys the current effect.
 */
using UnityEngine;
using System.Collections;

public class PlaneMissionStuff : MonoBehaviour 
{

	public static PlaneMissionStuff Ins;

	public GameObject ParentWaterDropEffect;
	public GameObject WaterDropEffect;
	public GameObject CargoForDropPrefab;

	GameObject currentEffect;

	float waterDropEffectTime=3;

	public void StartDropCargos()
	{
		Debug.Log("StartDropCargos ... ");

		// Ten cargos, one every 0.2 s, so the last spawns about 1.8 s after the first.
		StartCoroutine(DropCargos(0.2f,10 ));
	}

	IEnumerator DropCargos(float everySecs, int count)
	{
		if(!CargoForDropPrefab)
		{
		Debug.LogError("DropCargos : CargoForDropPrefab == null");
		}
		if(count<=0)
		{
		Debug.LogError("DropCargos : count <= 0");
			yield return null;
		}

		for(int i=0;i<count;i++)
		{
			// Each cargo spawns at the point's current pose and is not parented, so the cargos are
			// left along the plane's path.
			Instantiate(CargoForDropPrefab,ParentWaterDropEffect.transform.position, ParentWaterDropEffect.transform.rotation);
			yield return new WaitForSeconds(everySecs);
		}

		Debug.Log("All cargos dropped");
	}

	public void StartWaterDropEffectOnceTime(float secs)
	{
		Debug.Log("PlaneMissionStuff : StartWaterDropEffectOnceTime");
		StartCoroutine(StartWaterTimed(secs));

	}

	IEnumerator StartWaterTimed(float secs)
	{
		StartWaterDropEffect();
		yield return new WaitForSeconds(secs);
		StopWaterDropEffect();
	}

	public void StartWaterDropEffect()
	{
		Debug.Log("PlaneMissionStuff : StartWaterDropEffect");

		StartCoroutine(StartEffectRoutine());
	}

	IEnumerator StartEffectRoutine()
	{

		if(!WaterDropEffect ||   !ParentWaterDropEffect)
		{
			Debug.LogError("StartWaterDropEffect : WaterDropEffect == null");
			yield return null;
		}

		currentEffect= Instantiate(WaterDropEffect,ParentWaterDropEffect.transform.position, ParentWaterDropEffect.transform.rotation) as GameObject;
		// Until the end of the frame the effect sits in world space; after parenting it follows
		// the plane.
		yield return new WaitForEndOfFrame();
		currentEffect.transform.parent = ParentWaterDropEffect.transform;
	}

	public void StopWaterDropEffect()
	{

		Debug.Log("StopWaterDropEffect : StopWaterDropEffect");

		StopAllCoroutines();

		if(currentEffect)
			Destroy(currentEffect);

		currentEffect=null;
	}

	public void Reset()
	{
		StopWaterDropEffect();
	}

	void Awake()
	{
		// Ins is set in Awake so that triggers can find this component from their own Start or
		// OnEnable.
		Ins=this;
	}

	void Start () 
	{
		Reset();
	}

	void Update () 
	{

	}

}
