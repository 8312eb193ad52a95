using UnityEngine;

public class ShapeLayoutZ : ShapeLayoutBase { }
