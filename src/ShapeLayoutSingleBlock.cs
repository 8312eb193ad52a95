using UnityEngine;

public class ShapeLayoutSingleBlock : ShapeLayoutBase { }
