using System.Collections.Generic;
using UnityEngine;

public class RandomBoardBuilderParams
{
    // a combo limit of zero or less means no limit
    public bool HasMaxAllowedComboLimit { get { return MaxAllowedComboSize > 0; } }
    public bool IncludeSingleBlocksAsFiller;
    public List<bool> LayersZToPopulate;
    public int MaxAllowedComboSize;
    public bool RemoveExistingShapesOnLayersToPopulate;
    public List<EShapeLayoutType> ShapeLayoutTypesToUse;
}
