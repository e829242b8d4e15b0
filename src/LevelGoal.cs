using UnityEngine;

/// <summary>
/// Marks the goal of the level; hints measure the player's distance to it.
/// </summary>
public class LevelGoal : MonoBehaviour
{
	public static LevelGoal Instance;

	void Awake()
	{
		Instance = this;
	}
}
