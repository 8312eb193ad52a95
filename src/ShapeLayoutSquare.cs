using UnityEngine;

public class ShapeLayoutSquare : ShapeLayoutBase { }
