/*
 * A camera behaviour that turns each frame to face the player plane, taking its transform from
 * CtrlPlayerSelect each time it is enabled.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
	Camera thisCam;
	Transform Player;

	void Start()
	{
		thisCam = GetComponent<Camera>();
	}

	void OnEnable()
	{
		// Looked up again on every enable, so a freshly spawned plane is picked up; the field
		// stays null when there is no selector.
		Player=null;

		if(CtrlPlayerSelect.Ins)
			Player = CtrlPlayerSelect.Ins.GetPlayerTransform();
	}

	void Update () 
	{
		if(Player!=null)
			transform.LookAt(Player.transform);
	}
}
