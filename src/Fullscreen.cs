using UnityEngine;

public class Fullscreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		if (GetComponent<GUITexture>() != null)
		{
			// Sized once in Start, so later resolution changes are not followed.
			GetComponent<GUITexture>().pixelInset = new Rect (0,0,Screen.width,Screen.height);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
