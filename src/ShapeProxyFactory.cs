/*
 * Resolves a Resources path for a shape's prefab and instantiates it with a proxy component
 * attached. Four per-class lookups map layout types to paths,
 * GetResourceStringForShapeStandardPrefab dispatches to them by class type, and a separate lookup
 * covers drop preview prefabs. The three Create methods share one sequence: get the path,
 * Resources.Load it as a GameObject, Instantiate it, then reuse the proxy component already on the
 * prefab or add one. Each returns null at the first step that fails.
 */
using System;
using UnityEngine;

public class ShapeProxyFactory
{
	
	public ShapeProxyFactory()
	{
		
	}
	
	/// <summary>
	/// Covers the six droppable layouts. ShapeSingleBlock or any other unmatched layout leaves the
	/// result null.
	/// </summary>
	public static string GetResourceStringForShapeClassNormalPrefab(EShapeLayoutType shapeLayoutType)
	{
		string	ResourceName = null;
		
		// None returns null early; the switch below would give the same result, since it has no
		// None case.
		if (shapeLayoutType == EShapeLayoutType.None)
		{
			return ResourceName;
		}
		
		switch (shapeLayoutType)
		{
			case EShapeLayoutType.ShapeL:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_Elbow2x2";
				break;
			case EShapeLayoutType.ShapeHorizontalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_HorizontalColumn3x1";
				break;
			case EShapeLayoutType.ShapeVerticalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_VerticalColumn1x3";
				break;
			case EShapeLayoutType.ShapeSquare:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_Square2x2";
				break;
			case EShapeLayoutType.ShapeT:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_Tee3x2";
				break;
			case EShapeLayoutType.ShapeZ:
				ResourceName = "ShapePrefabsDynamicLoad/NormalShapes/Normal_Zee3x2";
				break;
		}
		
		return ResourceName;
	}
	
	/// <summary>
	/// Breakable shapes exist only as a single block, so every other layout returns null; for
	/// example, Breakable with ShapeL yields no path.
	/// </summary>
	public static string GetResourceStringForShapeClassBreakablePrefab(EShapeLayoutType shapeLayoutType)
	{
		string	ResourceName = null;
		
		if (shapeLayoutType == EShapeLayoutType.None)
		{
			return ResourceName;
		}
		
		switch (shapeLayoutType)
		{
		case EShapeLayoutType.ShapeSingleBlock:
			ResourceName = "ShapePrefabsDynamicLoad/BreakableShapes/Breakable_SingleBlock";
			break;
		}
		
		return ResourceName;
	}
	
	
	/// <summary>
	/// Covers the same six layouts as the Normal lookup, under the PlayerImmovableShapes folder.
	/// ShapeSingleBlock returns null.
	/// </summary>
	public static string GetResourceStringForShapeClassPlayerImmovablePrefab(EShapeLayoutType shapeLayoutType)
	{
		string	ResourceName = null;
		
		if (shapeLayoutType == EShapeLayoutType.None)
		{
			return ResourceName;
		}
		
		switch (shapeLayoutType)
		{
			case EShapeLayoutType.ShapeL:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_Elbow2x2";
				break;
			case EShapeLayoutType.ShapeHorizontalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_HorizontalColumn3x1";
				break;
			case EShapeLayoutType.ShapeVerticalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_VerticalColumn1x3";
				break;
			case EShapeLayoutType.ShapeSquare:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_Square2x2";
				break;
			case EShapeLayoutType.ShapeT:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_Tee3x2";
				break;
			case EShapeLayoutType.ShapeZ:
				ResourceName = "ShapePrefabsDynamicLoad/PlayerImmovableShapes/PlayerImmovable_Zee3x2";
				break;
		}
		
		return ResourceName;
	}
	
	/// <summary>
	/// Covers the same six layouts under the IndestructibleShapes folder. ShapeSingleBlock returns
	/// null.
	/// </summary>
	public static string GetResourceStringForShapeClassIndestructiblePrefab(EShapeLayoutType shapeLayoutType)
	{
		string	ResourceName = null;
		
		if (shapeLayoutType == EShapeLayoutType.None)
		{
			return ResourceName;
		}
		
		switch (shapeLayoutType)
		{
			case EShapeLayoutType.ShapeL:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_Elbow2x2";
				break;
			case EShapeLayoutType.ShapeHorizontalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_HorizontalColumn3x1";
				break;
			case EShapeLayoutType.ShapeVerticalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_VerticalColumn1x3";
				break;
			case EShapeLayoutType.ShapeSquare:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_Square2x2";
				break;
			case EShapeLayoutType.ShapeT:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_Tee3x2";
				break;
			case EShapeLayoutType.ShapeZ:
				ResourceName = "ShapePrefabsDynamicLoad/IndestructibleShapes/Indestructible_Zee3x2";
				break;
		}
		
		return ResourceName;
	}
	
	/// <summary>
	/// Picks the per-class lookup for the class type. For example, ShapeT with Normal gives the
	/// Normal_Tee3x2 path, and ShapeSingleBlock with Breakable gives Breakable_SingleBlock. None in
	/// either argument, or a class type not listed, returns null.
	/// </summary>
	public static string GetResourceStringForShapeStandardPrefab(EShapeLayoutType shapeLayoutType, EShapeClassType shapeClassType)
	{
		string	ResourceName = null;
		
		if ((shapeLayoutType == EShapeLayoutType.None) || (shapeClassType == EShapeClassType.None))
		{
			return ResourceName;
		}
		
		switch (shapeClassType)
		{
			case EShapeClassType.Normal:
				ResourceName = GetResourceStringForShapeClassNormalPrefab(shapeLayoutType);
				break;
			
			case EShapeClassType.Breakable:
				ResourceName = GetResourceStringForShapeClassBreakablePrefab(shapeLayoutType);
				break;
			
			case EShapeClassType.PlayerImmovable:
				ResourceName = GetResourceStringForShapeClassPlayerImmovablePrefab(shapeLayoutType);
				break;
			
			case EShapeClassType.Indestructible:
				ResourceName = GetResourceStringForShapeClassIndestructiblePrefab(shapeLayoutType);
				break;
			
		}
		
		
		return ResourceName;
	}
	
	/// <summary>
	/// Preview prefabs exist only for the six droppable layouts. None and unknown values log a
	/// warning, and ShapeSingleBlock logs an error because it is not droppable; all of these return
	/// null.
	/// </summary>
	public static string GetResourceStringForShapeDropPreviewPrefab(EShapeLayoutType shapeLayoutType)
	{
		string	ResourceName = null;
				
		switch (shapeLayoutType)
		{
			case EShapeLayoutType.None:
				Debug.LogWarning("Tried to CreatePreviewProxyForShape for layout type none");
				break;
			case EShapeLayoutType.ShapeL:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalL";
				break;
			case EShapeLayoutType.ShapeHorizontalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalHorizontalColumn";
				break;
			case EShapeLayoutType.ShapeVerticalColumn:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalVerticalColumn";
				break;
			case EShapeLayoutType.ShapeSquare:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalSquare";
				break;
			case EShapeLayoutType.ShapeT:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalT";
				break;
			case EShapeLayoutType.ShapeZ:
				ResourceName = "ShapePrefabsDynamicLoad/DropPreviewShapes/PreviewShapeNormalZ";
				break;
			case EShapeLayoutType.ShapeSingleBlock:
				Debug.LogError("Layout Type " + shapeLayoutType + " doesn't support a preview because it's not a droppable shape");
				break;
			default:
				Debug.LogWarning("Tried to CreatePreviewProxyForShape with unknown layout type " + shapeLayoutType);
				break;
		}
		
		return ResourceName;
	}
	
	/// <summary>
	/// Builds the in-game or editor proxy for an existing shape, using the shape's own layout and
	/// class to find the prefab.
	/// </summary>
	public static GameShapeProxyBase CreateProxyForShape(GameShape shape, EShapeProxyType proxytype)
	{
		GameShapeProxyBase	NewProxyType = null;

		
		// A null shape, or a shape whose layout and class have no prefab path, returns null
		// without logging anything.
		if (shape != null)
		{
			string		ResourceString = GetResourceStringForShapeStandardPrefab(shape.GetShapeLayoutType(), shape.GetShapeClassType());
			
			if (!string.IsNullOrEmpty(ResourceString))
			{					
				// A missing asset logs an error and a failed Instantiate logs a warning; both
				// return null.
				GameObject	PrefabPointer = Resources.Load(ResourceString, typeof(GameObject)) as GameObject;
				
				if (PrefabPointer != null)
				{
					GameObject	NewPrefExamplGO = UnityEngine.Object.Instantiate(PrefabPointer) as GameObject;
					
					if (NewPrefExamplGO != null)
					{
						// The component type depends on the proxy type: GameShapeProxy for Normal
						// and GameShapeEditorProxy for Editor. If the prefab already carries the
						// component it is reused, otherwise it is added. Any other proxy type logs
						// an error and returns null.
						if (proxytype == EShapeProxyType.Normal)
						{										
							GameShapeProxy	pbscript = NewPrefExamplGO.GetComponent<GameShapeProxy>();
							
							if (pbscript == null)
							{
								pbscript = NewPrefExamplGO.AddComponent<GameShapeProxy>();
							}
							
							NewProxyType = pbscript;
						}
						else
						if (proxytype == EShapeProxyType.Editor)
						{
							GameShapeEditorProxy	pbscript = NewPrefExamplGO.GetComponent<GameShapeEditorProxy>();
							
							if (pbscript == null)
							{
								pbscript = NewPrefExamplGO.AddComponent<GameShapeEditorProxy>();
							}
							
							NewProxyType = pbscript;
							
						}
						else
						{
							Debug.LogError("Unrecognized proxytype " + proxytype);
						}
					}
					else
					{
						Debug.LogWarning("Unable to instantiate prefab for Resource Name " + ResourceString + " and PrefabPointer " + PrefabPointer);
					}
				}
				else
				{
					Debug.LogError("Unable to Load GameObject Asset with name " + ResourceString);
				}
			}
		}
		
		return NewProxyType;	
	}
	
	/// <summary>
	/// Makes the proxy for the drop queue display from a layout and a class rather than from a
	/// GameShape. It gives the instance a GameShapeDropQueueInterfaceProxy component.
	/// </summary>
	public static GameShapeProxyBase CreateDropQueueProxy(EShapeLayoutType shapeLayoutType, EShapeClassType shapeClassType)
	{
		GameShapeProxyBase	NewProxyType = null;
		
		
		string		ResourceString = GetResourceStringForShapeStandardPrefab(shapeLayoutType, shapeClassType);
			
		// An empty path, meaning there is no prefab for this pair, returns null without a log.
		if (!string.IsNullOrEmpty(ResourceString))
		{					
			GameObject	PrefabPointer = Resources.Load(ResourceString, typeof(GameObject)) as GameObject;
			
			if (PrefabPointer != null)
			{
				GameObject	NewPrefExamplGO = UnityEngine.Object.Instantiate(PrefabPointer) as GameObject;
				
				if (NewPrefExamplGO != null)
				{
					// GetComponent runs first, so a proxy set up on the prefab keeps its
					// serialized settings; AddComponent runs only when none is present.
					GameShapeDropQueueInterfaceProxy	pbscript = NewPrefExamplGO.GetComponent<GameShapeDropQueueInterfaceProxy>();
					
					if (pbscript == null)
					{
						pbscript = NewPrefExamplGO.AddComponent<GameShapeDropQueueInterfaceProxy>();
					}
					
					NewProxyType = pbscript;
				}
				else
				{
					Debug.LogWarning("Unable to instantiate prefab for Resource Name " + ResourceString + " and PrefabPointer " + PrefabPointer);
				}
			}
			else
			{
				Debug.LogError("Unable to Load GameObject Asset with name " + ResourceString);
			}
		}
		
		
		return NewProxyType;	
		
	}
	
	/// <summary>
	/// Loads the drop preview prefab for the layout and gives it a GameShapeUniformPreviewProxy,
	/// added if the prefab lacks one. Lookup failures are logged by
	/// GetResourceStringForShapeDropPreviewPrefab.
	/// </summary>
	public static GameShapeProxyBase CreatePreviewProxyForShape(EShapeLayoutType shapeLayoutType, EShapeClassType shapeClassType)
	{
		
		GameShapeProxyBase	NewProxyType = null;
		
		
		string		ResourceString = GetResourceStringForShapeDropPreviewPrefab(shapeLayoutType);
			
		if (!string.IsNullOrEmpty(ResourceString))
		{					
			GameObject	PrefabPointer = Resources.Load(ResourceString, typeof(GameObject)) as GameObject;
			
			if (PrefabPointer != null)
			{
				GameObject	NewPrefExamplGO = UnityEngine.Object.Instantiate(PrefabPointer) as GameObject;
				
				if (NewPrefExamplGO != null)
				{
					GameShapeUniformPreviewProxy	pbscript = NewPrefExamplGO.GetComponent<GameShapeUniformPreviewProxy>();
					
					if (pbscript == null)
					{
						pbscript = NewPrefExamplGO.AddComponent<GameShapeUniformPreviewProxy>();
					}
					
					NewProxyType = pbscript;
				}
				else
				{
					Debug.LogWarning("Unable to instantiate prefab for Resource Name " + ResourceString + " and PrefabPointer " + PrefabPointer);
				}
			}
			else
			{
				Debug.LogError("Unable to Load GameObject Asset with name " + ResourceString);
			}
		}
		
		return NewProxyType;	
	}
	
}
