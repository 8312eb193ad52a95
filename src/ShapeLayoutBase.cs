using UnityEngine;

// the slots a shape layout fills, as offsets from the shape's anchor, all in the anchor's Z layer
public abstract class ShapeLayoutBase
{
    private readonly BoardPosition[] SlotOffsets;

    protected ShapeLayoutBase(params BoardPosition[] slotOffsets)
    {
        SlotOffsets = slotOffsets;
    }

    public BoardPosition[] GetSlotOffsets()
    {
        return SlotOffsets;
    }
}
