using UnityEngine;

// a slot of the editor's board that a click places a shape in
public class BoardSlotEditorProxy : MonoBehaviour
{
    public BoardPosition BoardPos { get; set; }
}
