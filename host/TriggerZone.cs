// A trigger zone of a level, joined by the scene as a button is: when the player's plane enters it,
// the zone taps its method ("Type.Method", as the host's click command does).
using UnityEngine;

public class TriggerZone : MonoBehaviour
{
	public string Method;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "crashSolid")
			Commands.Run("click " + Method);
	}
}
