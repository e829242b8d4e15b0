// Stand-in for NGUI's UISprite: a widget showing the atlas sprite named by spriteName.
public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}
