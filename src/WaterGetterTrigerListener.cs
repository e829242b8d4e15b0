/*
 * Turns a particle effect's emission on while this trigger overlaps a collider tagged Water, and
 * off on leaving; it starts off.
 */
using UnityEngine;

public class WaterGetterTrigerListener : MonoBehaviour 
{
	public ParticleSystem OnWaterContactEffect;

	/// <summary>
	/// With two Water colliders overlapping, leaving either one switches the emission off.
	/// </summary>
	string waterTag = "Water";

	void ShowContact(bool isShow)
	{
		if(OnWaterContactEffect)
			OnWaterContactEffect.enableEmission = isShow;
		else Debug.LogError("OnWaterContactEffect !!!");
	}

	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == waterTag)
			 ShowContact(true);
	}

	void OnTriggerExit (Collider other) 
	{
		if(other.tag == waterTag)
			ShowContact(false);
	}

	void Start()
	{
		ShowContact(false);
	}
}
