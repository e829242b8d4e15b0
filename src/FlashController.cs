/*
 * When enabled, colors the level label and border with the new-level color while mode 0's first
 * level has no stars, and otherwise with the default color.
 */
using UnityEngine;

public class FlashController : MonoBehaviour {

	public UILabel LevelLabel;
	public UISprite LevelBorderSprite;
	public Color NewLevelColor;
	public Color DefaultLevelColor;

	public void OnEnable()
	{
		int ModeID = 0;

		if(StarManager.Instance.SaveData[ModeID].LevelData[0].LevelStarRating <= 0)
		{
			// New Level
			LevelLabel.color = NewLevelColor;
			LevelBorderSprite.color = NewLevelColor;
		}
		else
		{
			// Default Level
			LevelLabel.color = DefaultLevelColor;
			LevelBorderSprite.color = DefaultLevelColor;
		}
	}
}
