// Stand-in for NGUI 3 (Tasharen): UITexture, written for this project.

// A widget that shows a texture (its mainTexture).
public class UITexture : UIWidget
{
}
