// Stand-in for NGUI's UIBasicSprite: the base of sprites, with their mirroring.
public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	public Flip flip = Flip.Nothing;
}
