/*
 * Builds GameShape objects from a layout type and a class type, pairing each new shape with a
 * layout container. There are two ways to get a container. GetStaticLayoutContainer returns one
 * shared instance per layout, kept in static fields. GetLayoutContainer makes a fresh one on every
 * call, and CreateShape uses it, so shapes never share a container. The class also decides which
 * shape classes may enter the drop queue and instantiates the preview assembly block prefab from
 * Resources.
 */
using System;
using UnityEngine;


public class ShapeFactory
{
	/// <summary>
	/// One shared layout object per layout type, created once along with the class and returned by
	/// GetStaticLayoutContainer; every caller of that method sees the same instance.
	/// </summary>
	private static ShapeLayoutL					InternalStaticLayoutL = new ShapeLayoutL();
	private static ShapeLayoutHorizontalColumn	InternalStaticLayoutHor = new ShapeLayoutHorizontalColumn();
	private static ShapeLayoutVerticalColumn	InternalStaticLayoutVert = new ShapeLayoutVerticalColumn();
	private static ShapeLayoutSquare			InternalStaticLayoutSquare = new ShapeLayoutSquare();
	private static ShapeLayoutT					InternalStaticLayoutT = new ShapeLayoutT();
	private static ShapeLayoutZ					InternalStaticLayoutZ = new ShapeLayoutZ();
	private static ShapeLayoutSingleBlock		InternalStaticLayoutSingle = new ShapeLayoutSingleBlock();
	
	public ShapeFactory()
	{
		
	}
	
	public static GameShape CreateShape(EShapeLayoutType LayoutType, EShapeClassType ShapeClassType)
	{
		// If either specifier is None, the method returns null before any container is built.
		if ((LayoutType == EShapeLayoutType.None) || (ShapeClassType == EShapeClassType.None))
		{
			Debug.LogError("Bad shape specifiers gives with LayoutType " + LayoutType + " and ShapeClassType " + ShapeClassType);
			return null;
		}
		
		GameShape		NewShape = null;
		
		// A new container is made for each call, not one of the shared static ones.
		ShapeLayoutBase LayoutContainer = GetLayoutContainer(LayoutType);
		
		switch (ShapeClassType)
		{
		case EShapeClassType.Normal:
			NewShape = new GameShapeNormal(LayoutType,LayoutContainer);
			break;
		case EShapeClassType.Breakable:
			NewShape = new GameShapeBreakable(LayoutType,LayoutContainer);
			break;
		case EShapeClassType.Indestructible:
			NewShape = new GameShapeIndestructible(LayoutType,LayoutContainer);
			break;
		case EShapeClassType.PlayerImmovable:
			NewShape = new GameShapeImmoveable(LayoutType,LayoutContainer);
			break;
		// An unlisted class type logs a warning and returns null, and the container made above is
		// then dropped.
		default:
			Debug.LogWarning("Unknown ShapeClassType " + ShapeClassType);
			break;
		}
		
		return NewShape;
	}
	
	
	/// <summary>
	/// Returns the shared instance for the layout. None or an unknown value logs a warning and
	/// returns null.
	/// </summary>
	public static ShapeLayoutBase GetStaticLayoutContainer(EShapeLayoutType LayoutType)
	{
		ShapeLayoutBase ReturnLayout = null;
		
		switch (LayoutType)
		{
		case EShapeLayoutType.None:
			Debug.LogWarning("Shape layout type of EShapeLayoutType.None");
			break;
		case EShapeLayoutType.ShapeL:
			ReturnLayout = InternalStaticLayoutL;
			break;
		case EShapeLayoutType.ShapeHorizontalColumn:
			ReturnLayout = InternalStaticLayoutHor;
			break;
		case EShapeLayoutType.ShapeVerticalColumn:
			ReturnLayout = InternalStaticLayoutVert;
			break;
		case EShapeLayoutType.ShapeSquare:
			ReturnLayout = InternalStaticLayoutSquare;
			break;
		case EShapeLayoutType.ShapeT:
			ReturnLayout = InternalStaticLayoutT;
			break;
		case EShapeLayoutType.ShapeZ:
			ReturnLayout = InternalStaticLayoutZ;
			break;
		case EShapeLayoutType.ShapeSingleBlock:
			ReturnLayout = InternalStaticLayoutSingle;
			break;
		default:
			Debug.LogWarning("Unknown LayoutType " + LayoutType);
			break;
		}
		
		return ReturnLayout;
	}
	
	/// <summary>
	/// Uses the same mapping as GetStaticLayoutContainer but constructs a new object on each call.
	/// None or an unknown value returns null after a warning.
	/// </summary>
	public static ShapeLayoutBase GetLayoutContainer(EShapeLayoutType LayoutType)
	{
		ShapeLayoutBase ReturnLayout = null;
		
		switch (LayoutType)
		{
		case EShapeLayoutType.None:
			Debug.LogWarning("Shape layout type of EShapeLayoutType.None");
			break;
		case EShapeLayoutType.ShapeL:
			ReturnLayout = new ShapeLayoutL();
			break;
		case EShapeLayoutType.ShapeHorizontalColumn:
			ReturnLayout = new ShapeLayoutHorizontalColumn();
			break;
		case EShapeLayoutType.ShapeVerticalColumn:
			ReturnLayout = new ShapeLayoutVerticalColumn();
			break;
		case EShapeLayoutType.ShapeSquare:
			ReturnLayout = new ShapeLayoutSquare();
			break;
		case EShapeLayoutType.ShapeT:
			ReturnLayout = new ShapeLayoutT();
			break;
		case EShapeLayoutType.ShapeZ:
			ReturnLayout = new ShapeLayoutZ();
			break;
		case EShapeLayoutType.ShapeSingleBlock:
			ReturnLayout = new ShapeLayoutSingleBlock();
			break;
		default:
			Debug.LogWarning("Unknown LayoutType " + LayoutType);
			break;
		}
		
		return ReturnLayout;
	}
	
	/// <summary>
	/// Only Normal is accepted. None and Breakable return false without a log. Every other class
	/// type reaches the default branch, logs an error and returns false.
	/// </summary>
	public static bool ShapeClassValidForDropQueue(EShapeClassType shapetype)
	{
		bool Valid = false;
		
		switch (shapetype)
		{
			case EShapeClassType.None:
				Valid = false;
				break;
			
			case EShapeClassType.Normal:
				Valid = true;
				break;
			
			case EShapeClassType.Breakable:
				Valid = false;
				break;
			
			default:
				Debug.LogError("Unrecognized Shape Class Type " + shapetype);
				Valid = false;
				break;
		
		}
		
		
		return Valid;
		
	}
	
	
	/// <summary>
	/// Loads the preview block prefab from Resources and returns a new instance, or null if the
	/// asset is not found.
	/// </summary>
	public static GameObject CreatePreviewShapeAssemblyBlock()
	{
		GameObject	NewPrefExamplGO = null;
		string		ResourceString = "Temp/ShapePreviewAssemblyBlock";
		
		if (!string.IsNullOrEmpty(ResourceString))
		{					
			GameObject	PrefabPointer = Resources.Load(ResourceString, typeof(GameObject)) as GameObject;
			
			if (PrefabPointer != null)
			{
				NewPrefExamplGO = UnityEngine.Object.Instantiate(PrefabPointer) as GameObject;
			}
		}
		
		
		return NewPrefExamplGO;	
	}
	
	
}
