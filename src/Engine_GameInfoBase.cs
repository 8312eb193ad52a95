/*
 * Keeps a static reference to the game info that most recently ran Awake, so other code can reach
 * it through GetGameInfo. It also offers controller and pawn registration hooks for subclasses to
 * override; the base versions do nothing and return false.
 */
using UnityEngine;

public abstract class Engine_GameInfoBase : CoreMonoBehaviour 
{
	#region Getters / Setters / Properties

	#endregion

	#region Member Variables

	//static version of the gamestate
	private static Engine_GameInfoBase InternalGameInfo = null;
	
	#endregion

	#region Default Behaviors

	//public static functions
	public static Engine_GameInfoBase GetGameInfo()
	{
		return InternalGameInfo;
	}
	
	#endregion

	#region Virtual Function Overrides

	//virtual functions
	protected virtual void OnDestroy()
	{
		// The static is cleared only if it still points here, so destroying an older instance does
		// not drop a newer one.
		if (InternalGameInfo == this)
		{
			InternalGameInfo = null;
		}
	}
	
	//built in overrides
	protected override void Awake()
	{
		base.Awake();
		
		// The last instance to run Awake wins; an earlier one is replaced without any warning.
		InternalGameInfo = this;
	}
	
	#endregion

	#region Custom Functions

	//virtual functions
	public virtual bool RegisterController(Engine_ControllerBase NewController)
	{
		bool retval = false;
		
		return retval;
	}
	
	public virtual bool UnRegisterController(Engine_ControllerBase RemovalController)
	{
		bool retval = false;
		
		return retval;
	}
	
	public virtual bool RegisterPawn(Engine_PawnBase NewPawn)
	{
		bool retval = false;
		
		return retval;
	}
	
	public virtual bool UnRegisterPawn(Engine_PawnBase RemovalPawn)
	{
		bool retval = false;
		
		return retval;
	}
	
	public virtual void NotifyPawnDied(Engine_PawnBase Killed, MonoBehaviour Killer)
	{
	}
	
	#endregion


}
