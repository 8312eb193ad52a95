/*
 * Editor-time IMGUI tool for the mainframe scene: a fixed button expands a set of debug buttons
 * that edit the player profile, open menus, play test movies and exercise social posting. Awake
 * enables the component only in the editor, so builds do not run OnGUI unless something enables it
 * later. MyMainframeController must be assigned from outside; until then the expanded view shows
 * only a notice. Node progress edits set a flag, so the controller refreshes its progression data
 * once, after all node buttons have been handled.
 */
using System;
using UnityEngine;

public class MainframeDebugMenu : CoreMonoBehaviour
{
	public MainframeMenuController MyMainframeController
	{ get; set; }

	/// <summary>
	/// Starts false; Awake sets it true only when running in the editor.
	/// </summary>
	private bool DebugMenuInitiallyActive = false;
	
	public bool ExpandedDebugMenu
	{ get; set; }
	
	public GUIStyle boxstyle;
	/// <summary>
	/// The box style is built once, inside OnGUI, where GUI.skin is valid.
	/// </summary>
	bool boxstyleinit = false;
	protected override void Awake()
	{
		base.Awake();

		if(Application.isEditor)
		{
			DebugMenuInitiallyActive = true;
		}
		enabled = DebugMenuInitiallyActive;
	}
	
	private void OnGUI()
	{	
		string ExpandToggleText = null;
		
		if(ExpandedDebugMenu)
			ExpandToggleText = "Hide Debug Tools";
		else
			ExpandToggleText = "Show Debug Tools";
		
		if(GUI.Button(UIHelpers.RectByScreenPct(0f, 0.3f, 0.15f, 0.1f), ExpandToggleText))
			ExpandedDebugMenu = !ExpandedDebugMenu;
		
		// When the tools are collapsed, only the toggle button is drawn.
		if(ExpandedDebugMenu == false)
			return;
			
		// This is checked before any profile access, since every later label and button reads from
		// the controller.
		if(MyMainframeController == null)
		{
			GUI.Label(UIHelpers.RectByScreenPct(.025f, .025f, .3f, .05f), "No Mainframe Controller Found");
			return;
		}
		
		
		// The profile is fetched once per GUI pass and shared by the labels and buttons below.
		ProfileManager PlayerProfile = MyMainframeController.GetPlayerProfile();
		
		if(!boxstyleinit)
		{
			boxstyle = new GUIStyle(GUI.skin.GetStyle("box"));
			boxstyleinit = true;
		}
		GUI.Label(UIHelpers.RectByScreenPct(.025f, .025f, .1f, .05f), "Money: " + PlayerProfile.GetMoney());
		
		GUI.Label(UIHelpers.RectByScreenPct(.025f, .075f, .35f, .05f), "Suit: " + MyMainframeController.GetEquippedSuitString());
		
		GUI.Label(UIHelpers.RectByScreenPct(.025f, .125f, .35f, .05f), "2nd objs complete: " + 
					MyMainframeController.GetPlayerProfile().GetNumCompletedSecondaryObjectives());
		
		MainframeMenuSingleNode TheSelectedNode = MyMainframeController.SelectedNode;


		bool didHackChange = false;
		// With no node selected, the three node buttons are greyed out and cannot be pressed,
		// which keeps TheSelectedNode non-null inside their handlers. GUI.enabled is reset to true
		// after them.
		GUI.enabled = (TheSelectedNode != null);
		if(GUI.Button(UIHelpers.RectByScreenPct(0f, 0.4f, 0.15f, 0.1f), "D:Set Node Incomplete" ))
		{
			PlayerProfile.DEBUG_HACK_SetNodeToNotCompleted(TheSelectedNode.MainframeSnAsIntID, TheSelectedNode.NodeSnAsIntID);
			didHackChange = true;
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(0f, 0.5f, 0.15f, 0.1f), "D:Set Node Complete" ))
		{
			PlayerProfile.DEBUG_HACK_SetNodeToCompleted(TheSelectedNode.MainframeSnAsIntID, TheSelectedNode.NodeSnAsIntID);
			didHackChange = true;
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.15f, 0.4f, 0.15f, 0.1f), "D:Set 2nd Obj Incomplete" ))
		{
			PlayerProfile.DEBUG_HACK_SetNodeSecondObjToNotCompleted(TheSelectedNode.MainframeSnAsIntID, TheSelectedNode.NodeSnAsIntID);
			didHackChange = true;
		}
		
		GUI.enabled = true;
		if(GUI.Button(UIHelpers.RectByScreenPct(.15f, 0.5f, 0.15f, 0.1f), "D:Open Debug Inv" ))
		{
			MyMainframeController.OpenDebugInventoryMenu();
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.15f, 0.6f, 0.15f, 0.1f), "D:Prompt" ))
		{
			ManagerAnalyticsSystem.GetManager().GenericMessage("showfeedbackprompt");
		}
		
		// This runs after all three node buttons, so the progression table and proxies reflect any
		// profile change within the same GUI pass.
		if(didHackChange)
			MyMainframeController.RefreshPlayerProgressionTableAndProxies(true);

		if(GUI.Button(UIHelpers.RectByScreenPct(0f, 0.6f, 0.15f, 0.1f), "Debug:Give 5000 Bytes" ))
		{
			// Adds 5000 to the profile's money.
			PlayerProfile.DebugGiveMoney(5000);
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(0f, 0.7f, 0.15f, 0.1f), "Debug:Reset Profile" ))
		{
			MyMainframeController.RequestResetPlayerProfile();
		}

		// Test movies are played by file name on a black background and can be cancelled by input;
		// the third variant also passes FullScreenMovieScalingMode.None.
		if(GUI.Button(UIHelpers.RectByScreenPct(0.0f, 0.8f, 0.15f, 0.1f), "Play Std Movie" ))
		{
			Handheld.PlayFullScreenMovie("Test_Video_Low.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(0.15f, 0.8f, 0.15f, 0.1f), "Play HD Movie" ))
		{
			Handheld.PlayFullScreenMovie("Test_Video_High.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(0.3f, 0.8f, 0.15f, 0.1f), "Play Std Movie no fill" ))
		{
			Handheld.PlayFullScreenMovie("Test_Video_Low.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.None);
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.3f, 0.3f, 0.15f, 0.1f), "Twit Logout" ))
		{
			SyratorTwitterManager.GetManager().RequestLogout();
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.3f, 0.4f, 0.15f, 0.1f), "Send Tweet" ))
		{
			string twitterstring = "This is a twitter string for testing, I hope it works " + DateTime.Now.ToLocalTime().ToString();
			
			SyratorTwitterManager.GetManager().SendTweet(twitterstring, EAnalyticEvent.TweetedGeneric);
		}
		

		if(GUI.Button(UIHelpers.RectByScreenPct(.3f, 0.5f, 0.15f, 0.1f), "Show Tweet Menu" ))
		{
			string twitterstring = "This is a twitter string for testing, I hope it works " + DateTime.Now.ToLocalTime().ToString();
			
			// The popup shows the test text. On Yes, the callback sends the label's current body
			// text; if it differs from twitterstring, a marker line is logged first. Other buttons
			// send nothing.
			HACK_CreateThreeButtonPopup.CreateNewSocialMediaPostYesNo( "social", 
															 string.Empty, 
															 twitterstring, 
															 (Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonSelected)
															 =>
															 {
																if(buttonSelected.PredefinedButtonType == EPredefinedButtonType.Btn_Yes)
																{
																	string yesBodyText = menu.Label_BodyText.text;
																	if(yesBodyText != twitterstring)
																	{
																		Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
																	}
																	SyratorTwitterManager.GetManager().SendTweet(yesBodyText, EAnalyticEvent.TweetedGeneric);
																}
															 }, true, true );
		}
		

		if(GUI.Button(UIHelpers.RectByScreenPct(.3f, 0.6f, 0.15f, 0.1f), "FB Logout" ))
		{
			SyratorFacebookManager.GetManager().RequestLogout();
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.3f, 0.7f, 0.15f, 0.1f), "FB Status" ))
		{
			// Posts a test message stamped with the local time.
			string facebookstring = "This is a facebook string for testing, I hope it works " + DateTime.Now.ToLocalTime().ToString();
			
			SyratorFacebookManager.GetManager().PostMessage(facebookstring);
		}
		
		if(GUI.Button(UIHelpers.RectByScreenPct(.45f, 0.5f, 0.15f, 0.1f), "Review" ))
		{
			ReviewRequest.ShowReviewRequestPrompt();
		}
	}
}
