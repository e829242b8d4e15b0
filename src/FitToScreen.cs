/*
 * Stretches the assigned GUITexture to cover the full screen on Awake.
 */
using UnityEngine;

public class FitToScreen : MonoBehaviour {
	public GUITexture TargetTexture;
	// Use this for initialization
	void Awake () {
		TargetTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
	}
	
}
