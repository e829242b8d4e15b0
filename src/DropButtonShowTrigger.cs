using UnityEngine;
using System.Collections; 


public class DropButtonShowTrigger : MonoBehaviour 
{
	bool isTouched;

	void OnTriggerEnter (Collider other) 
	{
		if(isTouched)
			return;

		Debug.Log("touched by = "+other.name);

		// Only these four collider names count as the player; any other collider is ignored.
		if(other.name =="crashSolid" || other.name=="crashTrigger" || other.name =="camTargPos" || other.name=="camTargPosUP")
		{
			if(GamePlayWnd.Instance)
				GamePlayWnd.Instance.ShowDropButton(true);		

			isTouched=true;

			// Ten seconds after the player's entry the flag clears and the drop button hides, even
			// if the player is still inside. A new entry starts the ten seconds afresh.
			StopAllCoroutines();
			StartCoroutine(Reset());
		}
	}


	void OnTriggerExit (Collider other) 
	{
		Debug.Log("touched EXIT by = "+other.name);

		if(other.name =="crashSolid" || other.name=="crashTrigger" || other.name =="camTargPos" || other.name=="camTargPosUP")
		{
			if(GamePlayWnd.Instance)
				GamePlayWnd.Instance.ShowDropButton(false);		
		}

		// Any collider leaving clears the flag, not only a player-named one.
		isTouched=false;

	}

	/// <summary>
	/// Fixed 10-second wait; each entry stops the one before.
	/// </summary>
	IEnumerator Reset()
	{
		yield return new WaitForSeconds(10);
		Debug.Log("DropButtonShowTrigger RESETED");
		isTouched=false;

		if(GamePlayWnd.Instance)
			GamePlayWnd.Instance.ShowDropButton(false);
	}

	void Start()
	{
		if(renderer)
		renderer.enabled=false;
	}
	
}
