using UnityEngine;

/// <summary>
/// For tests: a player spawned while this exists starts at its transform.
/// </summary>
public class DebugOvveridePlayerInstance : MonoBehaviour
{
	public static DebugOvveridePlayerInstance Instance;

	public Transform GetTransform()
	{
		return transform;
	}

	void Awake()
	{
		Instance = this;
	}
}
