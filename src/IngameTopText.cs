using UnityEngine;

/// <summary>
/// The text line at the top of the gameplay screen.
/// </summary>
public class IngameTopText : MonoBehaviour
{
	public static IngameTopText Instance;

	public UILabel TopLabel;

	public void SetText(string text)
	{
		if(TopLabel)
			TopLabel.text = text;
		else
			Debug.LogError("IngameTopText : TopLabel == null");
	}

	void Awake()
	{
		Instance = this;
	}
}
