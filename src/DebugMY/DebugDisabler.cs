/*
 * Exposes an inspector switch, IsDebugEnabled, through the static Instance that Awake assigns, so
 * other code can read the debug state.
 */
using UnityEngine;

namespace DebugMY
{
public class DebugDisabler : MonoBehaviour  {
	
	public static DebugDisabler Instance; 
	

	public bool IsDebugEnabled=true;
	public bool IsDebug()
	{
		return IsDebugEnabled;
	}
	

	void Awake()
	{
		DebugDisabler.Instance = this;
		Debug.LogWarning("DebugDisabler //DebugMY: Debug ENABLED");
	}
}

}
