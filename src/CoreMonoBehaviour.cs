using UnityEngine;
/// <summary>
/// Caches transform and gameObject in Awake. Subclasses overriding Awake must call base.Awake or
/// MyTransform stays null.
/// </summary>
public abstract class CoreMonoBehaviour : MonoBehaviour 
{
	//caching the transform in game
	public Transform MyTransform { get; protected set; }
	
	//caching the gameobject for this monobehavior 
	protected GameObject MyGameObject;
	
	//flag to check start execution
	protected bool StartExecuted = false;
	
	//built in overrides
	protected virtual void Awake()
	{
		SetMyTransform();
		
		SetMyGameObject();
	}
	
	protected virtual void Start()
	{
		StartExecuted = true;
	}
	
	//custom functions
	
	protected virtual void SetMyTransform()
	{
		MyTransform = transform;
	}
	
	protected virtual void SetMyGameObject()
	{
		MyGameObject = gameObject;
	}
	
}
