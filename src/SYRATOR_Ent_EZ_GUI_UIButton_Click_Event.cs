/*
 * Links an EZ GUI button to PlayMaker. Awake registers this component and a handler name on the
 * button, and each click broadcasts the configured event to every FSM in PlayMakerFSM.FsmList.
 */
using UnityEngine;

public class SYRATOR_Ent_EZ_GUI_UIButton_Click_Event : CoreMonoBehaviour 
{
	public EZGUI.UIButton ButtonToDetectClick;
	public string PlayMakerEventToSendOnButtonClick;


	protected override void Awake ()
	{
		base.Awake ();
		if (ButtonToDetectClick != null)
		{
			ButtonToDetectClick.scriptWithMethodToInvoke = this;
			// The button invokes the handler by this name, so renaming Button_ClickHandler breaks
			// the link.
			ButtonToDetectClick.methodToInvoke = "Button_ClickHandler";
		}
		else
		{
			Debug.LogWarning("Player maker event thrower for EZ GUI button:" + this.name + " doesn't have a button specified to listen for clicks");
		}
		if (string.IsNullOrEmpty(PlayMakerEventToSendOnButtonClick))
		{
			Debug.LogWarning("PlayMaker event string for EZ GUI button:" + this.name + " is empty or null, this must be set for an event to trigger!");
		}
	}


	public void Button_ClickHandler()
	{
		foreach (PlayMakerFSM playFSM in PlayMakerFSM.FsmList)
		{
			if (playFSM != null)
			{
				playFSM.SendEvent(PlayMakerEventToSendOnButtonClick);
			}
		}
	}
}
