// Stand-in for NGUI 3 (Tasharen): UIGrid, written for this project.
using System.Collections.Generic;
using UnityEngine;

// Lays its children out in a grid of cellWidth x cellHeight cells, from the top left: along a row (Horizontal)
// or a column (Vertical), maxPerLine to a line (0: no limit). Inactive children are skipped when hideInactive;
// children are taken by name when sorted, else in their order. Repositions at Start.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    public bool hideInactive = true;

    private void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        Transform myTrans = transform;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeInHierarchy))
            {
                children.Add(t);
            }
        }
        if (sorted)
        {
            // A stable sort by name (List.Sort is not stable).
            List<Transform> byName = new List<Transform>(children);
            children.Clear();
            foreach (Transform t in byName)
            {
                int at = children.Count;
                while (at > 0 && string.CompareOrdinal(children[at - 1].name, t.name) > 0)
                {
                    --at;
                }
                children.Insert(at, t);
            }
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in children)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
