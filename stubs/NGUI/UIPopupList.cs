// Stand-in for NGUI 3 (Tasharen): UIPopupList, written for this project.
using System.Collections.Generic;
using UnityEngine;

// A drop-down list of strings. A change of the selected value runs the onChange delegates; at Start the first
// item is selected if nothing is (running onChange), as NGUI does.
public class UIPopupList : MonoBehaviour
{
    // The list whose onChange delegates are running.
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
            {
                return;
            }
            mSelectedItem = value;
            if (mSelectedItem != null)
            {
                TriggerCallbacks();
            }
        }
    }

    private void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem))
        {
            if (items.Count > 0)
            {
                value = items[0];
            }
        }
        else
        {
            string selected = mSelectedItem;
            mSelectedItem = null;
            value = selected;
        }
    }

    private void TriggerCallbacks()
    {
        if (current != null)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = null;
        }
    }
}
