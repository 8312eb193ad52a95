/// <summary>
/// Records a ShatterManager's two combo totals, direct shapes broken and their point value, once
/// before and once after a change, then copies both snapshots into an event argument. Since this is
/// a struct, SaveOldValues and SaveNewValues only persist when called on a variable rather than on
/// a copy.
/// </summary>
public struct ShatterDirectShapeChangeSummary
{
    public int OldDirectShapesBrokenInCombo;
    public int OldDirectShapesPointValueForCombo;

    public int NewDirectShapesBrokenInCombo;
    public int NewDirectShapesPointValueForCombo;

    public void SaveOldValues(ShatterManager manager)
    {
        OldDirectShapesBrokenInCombo = manager.TotalDirectShapesBrokenInCombo;
        OldDirectShapesPointValueForCombo = manager.TotalDirectShapesPointValueForCombo;
    }

    public void SaveNewValues(ShatterManager manager)
    {
        NewDirectShapesBrokenInCombo = manager.TotalDirectShapesBrokenInCombo;
        NewDirectShapesPointValueForCombo = manager.TotalDirectShapesPointValueForCombo;
    }
}

public class NMShatterTriggerEventArgs : NMEventArgs
{
    public int OldDirectShapesBrokenInCombo;
    public int OldDirectShapesPointValueForCombo;

    public int NewDirectShapesBrokenInCombo;
    public int NewDirectShapesPointValueForCombo;

    /// <summary>
    /// Copies all four snapshot values, so the event keeps them even if the summary is changed or
    /// reused afterwards.
    /// </summary>
    public NMShatterTriggerEventArgs(ShatterDirectShapeChangeSummary inSummary)
    {
        OldDirectShapesBrokenInCombo = inSummary.OldDirectShapesBrokenInCombo;
        OldDirectShapesPointValueForCombo = inSummary.OldDirectShapesPointValueForCombo;

        NewDirectShapesBrokenInCombo = inSummary.NewDirectShapesBrokenInCombo;
        NewDirectShapesPointValueForCombo = inSummary.NewDirectShapesPointValueForCombo;
    }
}
