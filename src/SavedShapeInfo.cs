/*
 * Serializable snapshot of one shape's anchor position, layout and class, tagged with a
 * save-format version. Every constructor is private, so instances come from the static methods.
 * CreateSavedShapeInfoForShape captures a live GameShape through SaveShape, and
 * ProcessLoadingShapeInfo copies an incoming record and compares its version with the current one.
 */
using UnityEngine;

[System.Serializable]
public class SavedShapeInfo
{
    public BoardPositionContainer ShapeAnchorPosition;
    public EShapeLayoutType ShapeLayoutType;
    public EShapeClassType ShapeClassType;
    /// <summary>
    /// Stays -1 for records built by the position, layout and class constructor, since only
    /// SaveShape stamps the version.
    /// </summary>
    public int SaveVersion = UNINITIALIZED_VERSION;

    private SavedShapeInfo(BoardPosition pos, EShapeLayoutType layout, EShapeClassType classType)
    {
        ShapeAnchorPosition = new BoardPositionContainer(pos);
        ShapeLayoutType = layout;
        ShapeClassType = classType;
    }

    private SavedShapeInfo(GameShape saveShape)
    {
        SaveShape(saveShape);
    }

    private SavedShapeInfo(SavedShapeInfo ssi)
    {
        // The anchor is rebuilt into a new container, so the copy does not share that object with
        // its source.
        ShapeAnchorPosition = new BoardPositionContainer(ssi.ShapeAnchorPosition);
        ShapeLayoutType = ssi.ShapeLayoutType;
        ShapeClassType = ssi.ShapeClassType;
        SaveVersion = ssi.SaveVersion;
    }

    private SavedShapeInfo()
    {
    }

    private const int UNINITIALIZED_VERSION = -1;
    private const int INITIAL_VERSION = 1;
    static int CurrentVersion = INITIAL_VERSION;

    private bool SaveShape(GameShape saveShape)
    {
        ShapeAnchorPosition = new BoardPositionContainer(saveShape.GetAnchorBoardPosition());
        ShapeLayoutType = saveShape.ShapeLayoutType;
        ShapeClassType = saveShape.ShapeClassType;
        SaveVersion = CurrentVersion;
        return true;
    }

    public static SavedShapeInfo ProcessLoadingShapeInfo(SavedShapeInfo incoming)
    {
        SavedShapeInfo loader = new SavedShapeInfo(incoming);
        if (loader.SaveVersion != CurrentVersion)
        {
        }
        return loader;
    }

    public static SavedShapeInfo CreateSavedShapeInfoForShape(GameShape saveShape)
    {
        // Null input yields null rather than an exception.
        SavedShapeInfo result = null;
        if (saveShape != null)
        {
            SavedShapeInfo newData = new SavedShapeInfo(saveShape);
            result = newData;
        }
        return result;
    }

    public string GetAsString()
    {
        // ShapeAnchorPosition is rendered through the container's own string conversion.
        string sRet = "SaveVersion:" + SaveVersion
            + " ShapeAnchorPosition:" + ShapeAnchorPosition
            + " ShapeLayoutType:" + ShapeLayoutType
            + " ShapeClassType:" + ShapeClassType;
        return sRet;
    }
}
