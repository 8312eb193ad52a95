using UnityEngine;

/// <summary>
/// Input Interaction System
/// 
/// This object(s) defines the specific input scheme and shall be the COMPLETE path from
/// device to virtual gamepad.  Multiple can be instantiated.  This replaces input subsystem and personality
/// 
/// Responsibilities
/// 
/// **Route Device Input to the VirtualGamePad (See Modules / VirtualGamePad)
/// **Route VirtualGamePad input to actual game entities
/// </summary>
[AddComponentMenu("Scripts/Core Classes/CoreInputInteraction")]
public abstract class CoreInputInteraction : CoreMonoBehaviour
{
	#region Getters / Setters / Properties

	#endregion

	#region Member Variables
	
	#endregion
}
