/*
 * Every frame, decides whether a next-page button points to the following page or back, using the
 * scroll bar position against this button's page number. On a change it sets the page transform
 * that the button handler should center on and flips both arrow sprites to match. LockPos fixes
 * the direction from LockRight, ignoring the scroll bar.
 */
using UnityEngine;

public class NextPageSwitchDirection : MonoBehaviour
{
	public UIScrollBar ScrollBar;
    public UISprite TopArrow;
    public UISprite BottomArrow;
	public NGUI_MenuButtonHandler SelfButtonHandler;
    public int SelfPosition = 1;
    public int TotalPages = 2;
	public bool LockPos;
	public bool LockRight;
	
	bool IsRight = true;
	
	private bool DoneFirstRun;
	
	// Update is called once per frame
	void Update()
	{
        if (ScrollBar == null)
        {
            return;
        }

		if(LockPos)
		{
			if(LockRight)
			{
				SetRight();
			}
			else 
			{
				SetLeft();
			}
			return;
		}
		
		// Example: SelfPosition 1 and TotalPages 2 give a threshold of 0.5, so at 0.6 the arrow
		// points left toward page 0.
		if(ScrollBar.value >= (float)SelfPosition / TotalPages)
		{
			SetLeft();		
		}
		else
		{
			SetRight();
		}
	}
	
	void SetLeft()
	{
		// Runs only on a change of direction; DoneFirstRun makes the first call apply even when
		// the direction matches the initial true.
		if(IsRight == false && DoneFirstRun)
		{
			return;
		}
		
		DoneFirstRun = true;
		
		IsRight = false;
		
		if(!LockPos)
		{
			SelfButtonHandler.RequestedPageTransform = LevelSelectionGenerator.Instance.PageTransforms[SelfPosition - 1];
		}
		else
		{
			SelfButtonHandler.RequestedPageTransform = LevelSelectionGenerator.Instance.PageTransforms[TotalPages - 1];
		}
		TopArrow.flip = UIBasicSprite.Flip.Horizontally;
		BottomArrow.flip = UIBasicSprite.Flip.Horizontally;
	}
	
	void SetRight()
	{
		if(IsRight == true && DoneFirstRun)
		{
			return;
		}
		
		DoneFirstRun = true;
		
		IsRight = true;
		
		// The next page number is handed to the handler only when pointing right; SetLeft leaves
		// it as it was.
		SelfButtonHandler.AdditionalParam = SelfPosition + 1;
		
		if(!LockPos)
		{
			// SelfPosition is the next page in zero-based order; when locked, right targets the
			// first page and left targets the last.
			SelfButtonHandler.RequestedPageTransform = LevelSelectionGenerator.Instance.PageTransforms[SelfPosition - 1 + 1];
		}
		else
		{
			SelfButtonHandler.RequestedPageTransform = LevelSelectionGenerator.Instance.PageTransforms[0];
		}
		TopArrow.flip = UIBasicSprite.Flip.Nothing;
		BottomArrow.flip = UIBasicSprite.Flip.Nothing;
	}
}
