// Stand-in for NGUI's UISprite: a widget showing an atlas sprite by name.
public class UISprite : UIWidget
{
	public string spriteName;
}
