using UnityEngine;

public class UIFilledTexture : UIWidget
{
    public float fillAmount { get; set; }
    public bool IsFilled { get; set; }
}
