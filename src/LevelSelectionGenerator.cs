using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level selection pages, in order; page buttons point at them.
/// </summary>
public class LevelSelectionGenerator : MonoBehaviour
{
	public static LevelSelectionGenerator Instance;

	public List<Transform> PageTransforms = new List<Transform>();

	void Awake()
	{
		Instance = this;
	}
}
