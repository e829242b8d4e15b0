using UnityEngine;

/// <summary>
/// The stats bar over the selection screens: the stars of the current mode.
/// </summary>
public class TopStatsManager : MonoBehaviour
{
	public static TopStatsManager Instance;

	public UILabel StarsCountLabel;

	public void UpdateStats()
	{
		if(StarsCountLabel)
			StarsCountLabel.text = GamemodeManager.Instance.GetTotalStarCount(GamemodeManager.Instance.CurrentGamemode);
		else
			Debug.LogError("TopStatsManager : StarsCountLabel == null");
	}

	void Awake()
	{
		Instance = this;
	}
}
