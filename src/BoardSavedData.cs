using System.Collections.Generic;
using UnityEngine;

// a board saved from the editor: its size and the shapes on it
public class BoardSavedData : ScriptableObject
{
    public SavedBoardPropertiesInfo BoardProperties;
    public List<SavedShapeInfo> SavedShapeList;
}
