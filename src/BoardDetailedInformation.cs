/*
 * Holds the results of a board analysis: board dimensions, shape counts for the whole board and
 * for each Z layer, and a list of detected combos. ShapesSummary tallies shapes by class and
 * layout with their slot counts. ComboDetailedInformation summarizes one shatter combo from the
 * map of shapes it contains, and ComboSummary collects combos and counts them per layout.
 * BoardDetailedInformation must be given its dimensions once, before any per-layer counts are
 * added.
 */
using System;
using System.Collections.Generic;

public class ComboDetailedInformation
{
    /// <summary>
    /// Shared counter for combo IDs; Interlocked.Increment returns the new value, so the first
    /// combo created gets ID 2.
    /// </summary>
    private static int FactoryIDTracker = 1;

    private int InternalID;

    public int ID { get { return InternalID; } }

    public EShapeLayoutType ComboLayoutType;
    public int ComboLayerSpan;
    public int ComboDirectShapeBaseValue;
    public ShapesSummary ComboDirectShapesSummary = new ShapesSummary();
    public List<BoardPosition> ComboDirectShapeAnchorBoardPositions = new List<BoardPosition>();
    public int ComboLowestZIndex = -1;
    public int ComboHighestZIndex = -1;

    private ComboDetailedInformation(int id)
    {
        InternalID = id;
        // Replaces the -1 field initializers with extreme sentinels so that the first shape parsed
        // sets both the lowest and the highest Z.
        ComboLowestZIndex = int.MaxValue;
        ComboHighestZIndex = int.MinValue;
    }

    public static ComboDetailedInformation CreateNewComboDetailedInformation()
    {
        int newcomboid = System.Threading.Interlocked.Increment(ref FactoryIDTracker);
        ComboDetailedInformation comboInfo = new ComboDetailedInformation(newcomboid);
        return comboInfo;
    }

    /// <summary>
    /// Call once per combo on a fresh instance: base value, anchor positions and slot counts
    /// accumulate and are never reset.
    /// </summary>
    public void ParseShatterComboResults(EShapeLayoutType shapeLayout, Dictionary<GameShape, int> shatterMap)
    {
        ComboLayoutType = shapeLayout;
        // TotalCount comes from the map size here, and IncrementShapeLayoutClassSummary is used
        // below instead of IncrementShapeCounters so the count is not added twice; slots, which
        // that method does not total, are summed separately.
        ComboDirectShapesSummary.TotalCount = shatterMap.Count;

        foreach (KeyValuePair<GameShape, int> shapeOnBoard in shatterMap)
        {
            GameShape shape = shapeOnBoard.Key;

            ShapeClassAndLayoutTypeHolder ShapeHolder = new ShapeClassAndLayoutTypeHolder(shape.GetShapeLayoutType(), shape.GetShapeClassType());
            ComboDirectShapesSummary.IncrementShapeLayoutClassSummary(ShapeHolder, 1, shape.GetNumSlotsThisShapeCanFill());
            ComboDirectShapesSummary.TotalSlotsOccupied += shape.GetNumSlotsThisShapeCanFill();

            ComboDirectShapeBaseValue += shape.GetBasePointValue();

            int currentZindex = shape.GetAnchorBoardPosition().Z;
            if (currentZindex < ComboLowestZIndex)
            {
                ComboLowestZIndex = currentZindex;
            }
            if (currentZindex > ComboHighestZIndex)
            {
                ComboHighestZIndex = currentZindex;
            }

            ComboDirectShapeAnchorBoardPositions.Add(shape.GetAnchorBoardPosition());
        }

        // Shapes at Z 1, 1 and 3 give lowest 1, highest 3 and a span of 2.
        ComboLayerSpan = ComboHighestZIndex - ComboLowestZIndex;
    }

}
    /// <summary>
    /// Count and slot total for one class-and-layout combination.
    /// </summary>
    public class ShapeLayoutClassInfo {
    public int NumberOfThisType = 0;
    public int NumberSlotsThisTypeOccupies = 0;
}


public class ShapesSummary
{ 
    public int TotalCount = 0;
    public int TotalSlotsOccupied = 0;
    public Dictionary<ShapeClassAndLayoutTypeHolder, ShapeLayoutClassInfo> ShapeLayoutClassSummary = new Dictionary<ShapeClassAndLayoutTypeHolder, ShapeLayoutClassInfo>();

    /// <summary>
    /// Updates both totals and the matching class-and-layout bucket in one call.
    /// </summary>
    public void IncrementShapeCounters(ShapeClassAndLayoutTypeHolder shapeLayoutAndClass, int incrementAmt, int numSlotsOccupying)
    {
        TotalCount += incrementAmt;
        TotalSlotsOccupied += numSlotsOccupying;

        IncrementShapeLayoutClassSummary(shapeLayoutAndClass, incrementAmt, numSlotsOccupying);
    }

    public void IncrementShapeLayoutClassSummary(ShapeClassAndLayoutTypeHolder shapeLayoutAndClass,  int incrementAmt, int numSlotsOccupying)
    {
        ShapeLayoutClassInfo CurrentInfo;
        // ShapeLayoutClassInfo is a class, so editing the instance returned by TryGetValue updates
        // the stored entry without writing it back.
        if (ShapeLayoutClassSummary.TryGetValue(shapeLayoutAndClass, out CurrentInfo))
        {
            CurrentInfo.NumberOfThisType += incrementAmt;
            CurrentInfo.NumberSlotsThisTypeOccupies += numSlotsOccupying;
        }
        else
        {
            CurrentInfo = new ShapeLayoutClassInfo();
            CurrentInfo.NumberOfThisType += incrementAmt;
            CurrentInfo.NumberSlotsThisTypeOccupies += numSlotsOccupying;

            ShapeLayoutClassSummary.Add(shapeLayoutAndClass, CurrentInfo);
        }    
    }
}

public class ComboSummary
{
    public int TotalCount = 0;

    public Dictionary<EShapeLayoutType, int> NumCombosPerLayoutType = new Dictionary<EShapeLayoutType, int>();

    public List<ComboDetailedInformation> Combos = new List<ComboDetailedInformation>();

    /// <summary>
    /// ComboLayoutType must already be set, because it selects the per-layout counter here; a
    /// layout seen for the first time starts at 1.
    /// </summary>
    public void AddCombo(ComboDetailedInformation newComboDetailedInfo)
    {
        Combos.Add(newComboDetailedInfo);

        int layoutCount;
        if (NumCombosPerLayoutType.TryGetValue(newComboDetailedInfo.ComboLayoutType, out layoutCount))
        {
            layoutCount += 1;
            NumCombosPerLayoutType[newComboDetailedInfo.ComboLayoutType] = layoutCount;
        }
        else
        {
            NumCombosPerLayoutType.Add(newComboDetailedInfo.ComboLayoutType, 1);
        }

        TotalCount += 1;
    }
}

public class BoardDetailedInformation
{
    public string BoardAssetGuid;
    public string BoardAssetPath;

    public bool VersionOutOfDate = false;
    public int BoardXSize;
    public int BoardYSize;
    public int BoardZSize;

    public List<ShapeClassAndLayoutTypeHolder> UnsupportedShapeClassLayouts = new List<ShapeClassAndLayoutTypeHolder>();
    public ShapesSummary ShapesOnBoardSummary = new ShapesSummary();

    public List<ShapesSummary> ShapesPerLayerSummary = new List<ShapesSummary>();

    public ComboSummary CombosOnBoardSummary = new ComboSummary();

    public int GetNumSlotsPerXYLayer()
    {
        // A 4 by 5 board has 20 slots per layer; GetNumSlotsOnBoard multiplies that by BoardZSize,
        // giving 60 for three layers.
        return (BoardXSize * BoardYSize);
    }

    public int GetNumSlotsOnBoard()
    {
        return GetNumSlotsPerXYLayer() * BoardZSize;
    }

    public void InitWithBoardDimensions(int xSize, int ySize, int zSize)
    {
        // A second call would append more layer summaries than the board has layers, so it is
        // rejected.
        if (ShapesPerLayerSummary.Count != 0)
        {
            // This should definitely not happen, but just so no accidental refactoring
            // is disastrous in a hard to tell way.
            throw new Exception("Expected BoardDetailedInformation.ShapesPerLayerSummary.Count to be 0");
        }

        for (int z = 0; z < zSize; z++)
        {
            ShapesPerLayerSummary.Add(new ShapesSummary());
        }

        BoardXSize = xSize;
        BoardYSize = ySize;
        BoardZSize = zSize;
    }
}
