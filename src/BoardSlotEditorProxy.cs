using UnityEngine;

public class BoardSlotEditorProxy : MonoBehaviour
{
    public BoardPosition BoardPos { get; set; }
}
