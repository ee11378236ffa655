// Replacement for NGUI's UILabel (NGUI can't be had here), written from what the game's scripts call:
// a widget that shows a text.
public class UILabel : UIWidget
{
    public string text;
}
