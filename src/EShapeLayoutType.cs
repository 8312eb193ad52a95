public enum EShapeLayoutType
{
	None,		// Must be first as default is zero. If code detects this value as a safe-to-use value then layout has not been set.
	
	ShapeL,
	ShapeHorizontalColumn,
	ShapeVerticalColumn,
	ShapeSquare,
	ShapeT,
	ShapeZ,

	/// <summary>
	/// ShapeSingleBlock is the last layout, so append new layouts after it to keep the current
	/// values.
	/// </summary>
	ShapeSingleBlock,
}
