/*
 * Component that only stores one color, white by default, for other code to read.
 */
using UnityEngine;

[AddComponentMenu("SYRATOR/Helpers/Color Holder")]
public class ColorHolder : CoreMonoBehaviour 
{
    public Color CachedColor = Color.white;
}
