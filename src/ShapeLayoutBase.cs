using UnityEngine;

public abstract class ShapeLayoutBase { }
