// Stand-in for NGUI's UILabel: holds the text it shows.
public class UILabel : UIWidget
{
	public string text = "";
}
