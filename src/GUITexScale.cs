using UnityEngine;

public class GUITexScale : MonoBehaviour {

	public float PreWidth = 800; //Your prefered width (must set in the Inspector)
	public float PreHeight = 480; //Your prefered height (must set in the Inspector)
	public GUITexture SelfTexture; //drag your Background GUITexture here in the Inspector

	public bool OnlyUseHeight = false; //used if only the height will be used
	public bool OnlyUseWidth = false; //used if only the width will be used
	
	float OrigWidth; // the original width (as set in the Inspector);
	float OrigHeight; // the original height (as set in the Inspector)
	float OrigX;
	float OrigY;
    
	void Awake() {
		// The Inspector inset is captured here, before Start overwrites it, so scaling starts from
		// the authored values.
		OrigWidth = SelfTexture.pixelInset.width; // set the OrigWidth
		OrigHeight = SelfTexture.pixelInset.height; // set the OrigHeight
		OrigX = SelfTexture.pixelInset.x;
		OrigY = SelfTexture.pixelInset.y;
	}
	
	//Here we take the Setup that the Device is Running at the Time
	void Start() {
		// With no flag set, width and x use the width factor and height and y the height factor.
		// OnlyUseWidth wins if both flags are set. E.g. 1600x960 against 800x480 gives 2 on both
		// axes, so a 100x50 inset becomes 200x100.
		float ScaleSizeW = Screen.width / PreWidth;
		float ScaleSizeH = Screen.height / PreHeight;

		// reference the texture so that we don't need to keep accessing it with the .pixelInset
		Rect ScaledRect = SelfTexture.pixelInset; 

		// set the width
		ScaledRect.width = OrigWidth * (OnlyUseWidth ? ScaleSizeW : OnlyUseHeight ? ScaleSizeH : ScaleSizeW); 
		// set the height
		ScaledRect.height = OrigHeight * (OnlyUseWidth ? ScaleSizeW : OnlyUseHeight ? ScaleSizeH : ScaleSizeH);

		// set X and Y
		ScaledRect.x = OrigX * (OnlyUseWidth ? ScaleSizeW : OnlyUseHeight ? ScaleSizeH : ScaleSizeW);
		ScaledRect.y = OrigY * (OnlyUseWidth ? ScaleSizeW : OnlyUseHeight ? ScaleSizeH : ScaleSizeH);
		
		SelfTexture.pixelInset = ScaledRect;
	}
}
