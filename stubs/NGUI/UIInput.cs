// Stand-in for NGUI 3 (Tasharen): UIInput, written for this project.
using UnityEngine;

// A text input field: its value is shown on its label.
public class UIInput : MonoBehaviour
{
    public UILabel label;

    [SerializeField] protected string mValue;

    public string value
    {
        get { return mValue ?? ""; }
        set
        {
            mValue = value ?? "";
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }
}
