using UnityEngine;

public class ShapeLayoutVerticalColumn : ShapeLayoutBase { }
