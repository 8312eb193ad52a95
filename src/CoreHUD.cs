using UnityEngine;
/// <summary>
/// HUDs and their purpose
/// 
/// Hud's provide any methods necessary to have different GUIs for different phases of gameplay
/// There can be multiple huds for a game with a Controller managing when to change the current one
/// for example there can be an in menu HUD, pre and post game HUD and still another for a level
/// 
/// Responsibilities:
/// **do the actual display of the portion of the gui the Hud has responsibility for
/// </summary>
[AddComponentMenu("Scripts/Core Classes/CoreHUD")]
public abstract class CoreHUD : CoreMonoBehaviour
{
	#region Getters / Setters / Properties

	#endregion

	#region Member Variables

	#endregion

	#region Default Behaviors

	#endregion

	#region Virtual Function Overrides

	#endregion

	#region Custom Functions

	#endregion

}
