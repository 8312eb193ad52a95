// Stand-in for NGUI 3 (Tasharen): UILabel, written for this project.
using UnityEngine;

// A widget that shows text.
public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
