using UnityEngine;

/// <summary>
/// The proxy of a shape in the board editor: a click on it (a collider over its anchor block) selects its shape
/// </summary>
public class GameShapeEditorProxy : GameShapeProxyBase
{
	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<BoxCollider>();
	}

	public GameShape GetPrimaryShape()
	{
		return LinkedShape;
	}
}
