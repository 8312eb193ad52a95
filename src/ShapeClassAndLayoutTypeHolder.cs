using UnityEngine;

public class ShapeClassAndLayoutTypeHolder
{
    public ShapeClassAndLayoutTypeHolder(EShapeLayoutType l, EShapeClassType c) { }
}
