// Stand-in for NGUI 3 (Tasharen): UIPopupList, written for this project.
using System.Collections.Generic;
using UnityEngine;

// A drop-down list of strings. A click opens the list under it ("Drop-down List", a label and button for each
// item; a click on one selects it and closes the list) or closes it. A change of the selected value runs the
// onChange delegates; at Start the first item is selected if nothing is (running onChange), as NGUI does.
public class UIPopupList : MonoBehaviour
{
    // The list whose onChange delegates are running.
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mSelectedItem;

    private GameObject mChild;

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

    private void OnClick()
    {
        if (mChild != null)
        {
            Close();
            return;
        }
        mChild = new GameObject("Drop-down List");
        mChild.transform.parent = transform;
        foreach (string item in items)
        {
            GameObject option = new GameObject(item);
            option.transform.parent = mChild.transform;
            option.AddComponent<UILabel>().text = item;
            option.AddComponent<BoxCollider>();
            string selected = item;
            option.AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                value = selected;
                Close();
            }));
        }
    }

    private void Close()
    {
        Destroy(mChild);
        mChild = null;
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
