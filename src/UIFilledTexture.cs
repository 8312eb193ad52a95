using UnityEngine;

//a texture drawn filled up to fillAmount (0 to 1) when IsFilled, such as a cooldown icon
public class UIFilledTexture : UITexture
{
    private float FillAmountValue = 1f;

    public float fillAmount
    {
        get { return FillAmountValue; }
        set { FillAmountValue = Mathf.Clamp01(value); }
    }

    public bool IsFilled { get; set; }
}
