using UnityEngine;

/// <summary>
/// The more-games button of the menus opens this address.
/// </summary>
public class MoreGamesCtrl : MonoBehaviour
{
	public static MoreGamesCtrl Instance;

	public string MoreGamesURL;

	public void More()
	{
		Application.OpenURL(MoreGamesURL);
	}

	void Awake()
	{
		Instance = this;
	}
}
