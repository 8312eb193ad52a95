using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Creates a board that wraps on both X and Y and loads it from saved data. On any failure it logs
/// an error, returns false and sets newboard to null.
/// </summary>
public class BoardLoader
{
    /// <summary>
    /// Load game board from data storage.
    /// </summary>
    /// <returns><c>true</c>, if game board was loaded from data storage, <c>false</c> otherwise.</returns>
    /// <param name="ds">Ds.</param>
    /// <param name="newboard">Newboard.</param>
    /// <param name="HACK_CreatePreviewLayerNeverUseInEditMode">If set to <c>true</c> hack create preview layer never use in edit mode.</param>
    public static bool LoadGameBoardFromDataStorage(BoardSavedData ds,
                                                    out GameBoard newboard,
                                                    bool HACK_CreatePreviewLayerNeverUseInEditMode)
    {
        var ok = false;
        // A null ds is logged and returned as a failure; no exception is thrown.
        if (ds != null)
        {
            var board = new GameBoard();
            // Wrapping is set before the load, so every board this method returns wraps on both
            // axes.
            board.WrapXAxis = true;
            board.WrapYAxis = true;

            if (board.LoadGameBoardFromDataStorage(ds, HACK_CreatePreviewLayerNeverUseInEditMode))
            {
                newboard = board;
                ok = true;
            }
            else
            {
                Debug.LogError("Failed to load board data");
                newboard = null;
            }
        }
        else
        {
            Debug.LogError("BoardSavedData passed in is null");
            newboard = null;
        }
        return ok;
    }
}
