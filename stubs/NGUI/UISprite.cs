// Stand-in for NGUI 3 (Tasharen): UISprite, written for this project.

// A widget that shows a sprite of an atlas (the game only shows and hides it).
public class UISprite : UIWidget
{
}
