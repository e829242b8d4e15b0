// Stand-in for NGUI's UILabel: a widget that holds a line of text.
public class UILabel : UIWidget
{
	public string text = "";
}
