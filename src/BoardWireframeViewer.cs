/*
 * Draws a unit wireframe cube at each slot position of the board held by a sibling
 * BoardControllerPrototype, only while this object is selected in the editor.
 */
using UnityEngine;

public class BoardWireframeViewer : CoreMonoBehaviour
{
    private void OnDrawGizmosSelected()
    {
        GameBoard gameboard = null;
        // Without the controller or its board, nothing is drawn.
        if (GetComponent<BoardControllerPrototype>() != null)
        {
            gameboard = GetComponent<BoardControllerPrototype>().board;
        }

        if (gameboard != null)
        {
            BoardSlot slotXYZ;
            BoardSlot[,,] boardSlots = gameboard.TheGameBoard;
            int x, y, z;
            int xMax = boardSlots.GetLength(0),
                yMax = boardSlots.GetLength(1),
                zMax = boardSlots.GetLength(2);
            for (x = 0; x < xMax; x++)
            {
                for (y = 0; y < yMax; y++)
                {
                    for (z = 0; z < zMax; z++)
                    {
                        slotXYZ = boardSlots[x, y, z];
                        // Slot board coordinates are used directly as gizmo positions, so each
                        // cube spans one unit around its slot.
                        var slotPos = new UnityEngine.Vector3(slotXYZ.BoardPos.X,
                            slotXYZ.BoardPos.Y, slotXYZ.BoardPos.Z);
                        Gizmos.DrawWireCube(slotPos, UnityEngine.Vector3.one);
                    }
                }
            }
        }
    }


}
