using UnityEngine;

// a struct, so that two holders of the same layout and class are equal as dictionary keys
public struct ShapeClassAndLayoutTypeHolder
{
    public readonly EShapeLayoutType LayoutType;
    public readonly EShapeClassType ClassType;

    public ShapeClassAndLayoutTypeHolder(EShapeLayoutType l, EShapeClassType c)
    {
        LayoutType = l;
        ClassType = c;
    }
}
