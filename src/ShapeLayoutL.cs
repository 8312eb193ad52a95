using UnityEngine;

public class ShapeLayoutL : ShapeLayoutBase { }
