using UnityEngine;

/// <summary>
/// The altitude readout of the gameplay screen, in whole units.
/// </summary>
public class UIAltitudeCtrl : MonoBehaviour
{
	public static UIAltitudeCtrl Instance;

	public UILabel AltitudeLabel;

	public void SetAltitude(float altitude)
	{
		if(AltitudeLabel)
			AltitudeLabel.text = Mathf.RoundToInt(altitude).ToString();
		else
			Debug.LogError("UIAltitudeCtrl : AltitudeLabel == null");
	}

	void Awake()
	{
		Instance = this;
	}
}
