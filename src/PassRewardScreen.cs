/*
 * Singleton that shows a win message and lights up to three stars: StarVal 2 lights the first two,
 * 0 or less lights none, and above 3 lights all three.
 */
using UnityEngine;

public class PassRewardScreen : MonoBehaviour
{
	public static PassRewardScreen Instance;
    public UILabel WinLabel;
	public UISprite WinStar1;
	public UISprite WinStar2;
	public UISprite WinStar3;

    void Awake()
    {
        Instance = this;
    }

	public void SetReward(int StarVal, string WinComment)
	{
		WinLabel.text = WinComment;
		WinStar1.enabled = StarVal >= 1;
		WinStar2.enabled = StarVal >= 2;
		WinStar3.enabled = StarVal >= 3;
	}
}
