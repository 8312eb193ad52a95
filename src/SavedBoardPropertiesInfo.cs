/*
 * Serializable record of a board's X, Y and Z sizes, tagged with a save-format version. SaveBoard
 * copies the sizes and stamps the current version; LoadFixedup returns a copy of the record and
 * compares its version with the current one.
 */
using UnityEngine;

[System.Serializable]
public class SavedBoardPropertiesInfo
{
    /// <summary>
    /// A value of -1 marks a size that was never saved.
    /// </summary>
    public int BoardXSize = -1;
    public int BoardYSize = -1;
    public int BoardZSize = -1;
    public int SaveVersion = UNINITIALIZED_VERSION;

    public bool SaveBoard(GameBoard saveBoard)
    {
        BoardXSize = saveBoard.BoardXSize;
        BoardYSize = saveBoard.BoardYSize;
        BoardZSize = saveBoard.BoardZSize;
        // This stamp is what LoadFixedup later compares against CurrentVersion.
        SaveVersion = CurrentVersion;
        return true;
    }

    public SavedBoardPropertiesInfo LoadFixedup()
    {
        // Works on a copy, so the stored record stays exactly as it was read.
        SavedBoardPropertiesInfo loader = new SavedBoardPropertiesInfo(this);
        if (loader.SaveVersion != CurrentVersion)
        {
        }
        return loader;
    }

    public SavedBoardPropertiesInfo()
    {
    }


    private SavedBoardPropertiesInfo(SavedBoardPropertiesInfo sbpi)
    {
        BoardXSize = sbpi.BoardXSize;
        BoardYSize = sbpi.BoardYSize;
        BoardZSize = sbpi.BoardZSize;
        SaveVersion = sbpi.SaveVersion;
    }

    private const int UNINITIALIZED_VERSION = -1;
    private const int INITIAL_VERSION = 1;
    static int CurrentVersion = INITIAL_VERSION;
}
