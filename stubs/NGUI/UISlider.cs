// Stand-in for NGUI's UISlider: a value from 0 to 1; setting it from code notifies nobody.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
