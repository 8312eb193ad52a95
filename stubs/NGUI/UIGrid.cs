// Stand-in for NGUI 3 (Tasharen): UIGrid, written for this project.
using UnityEngine;

// Lays its active children out in their order, cellWidth x cellHeight apart from the top left, along a row
// (Horizontal) or a column (Vertical). Repositions at Start.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    private void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        int index = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * index, 0f, depth)
                : new Vector3(0f, -cellHeight * index, depth);
            ++index;
        }
    }
}
