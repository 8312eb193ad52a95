using UnityEngine;

public class ShapeLayoutHorizontalColumn : ShapeLayoutBase { }
