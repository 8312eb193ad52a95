using UnityEngine;

public class ShapeLayoutT : ShapeLayoutBase { }
