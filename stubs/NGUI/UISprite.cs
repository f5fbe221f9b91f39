// Stand-in for NGUI's UISprite: holds the atlas and the name of the sprite it shows.
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}
