using UnityEngine;

public class BoardSavedData : ScriptableObject { }
