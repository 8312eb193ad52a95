using System.Collections.Generic;
using UnityEngine;

public class RandomBoardBuilderParams
{
    public bool HasMaxAllowedComboLimit { get; }
    public bool IncludeSingleBlocksAsFiller;
    public List<bool> LayersZToPopulate;
    public int MaxAllowedComboSize;
    public bool RemoveExistingShapesOnLayersToPopulate;
    public List<EShapeLayoutType> ShapeLayoutTypesToUse;
}
