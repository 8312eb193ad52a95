/*
 * Drives the game-over failure menu. ShowMenu builds the menu from a prefab on first use, or
 * reactivates the existing instance, then points the prefab's bridge back at this component, fills
 * any empty label fields, brings its panels to the front and stores the game manager. The three
 * click handlers use that stored manager. After a successful life purchase the menu is only
 * hidden, so later ShowMenu calls reuse Menu_Root.
 */
using UnityEngine;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

[AddComponentMenu("Shatter Crash/GUI Menu Scripts/Game Over Failure")]
public class Menu_GameOverFailure : CoreMonoBehaviour 
{
	public GameObject Menu_Prefab;
	public GameObject Menu_Root= null;
	
	public UILabel Label_Button_PurchaseRebootText;
	public UILabel Label_MoneyDisplay;
	
	public PlayMakerFSM StanFSM;
	
	protected GameManagerStandard CurrentGameManager;
	
	/// <summary>
	/// Format for the purchase button text; {0} receives the manager's new-lives cost, so a cost of
	/// 50 gives "REBOOT: 50 BYTES".
	/// </summary>
	protected string String_RebootLabel = "REBOOT: {0} BYTES";
	
	void Update()
	{
		int moneyAmt = HACK_ProfileManagerSingleton.Instance.GetMoney();
		string newmoneystring = moneyAmt.ToString();
			
		// The label is written only when the formatted amount changed; it may still be null until
		// ShowMenu has linked it.
		if (Label_MoneyDisplay != null && newmoneystring != Label_MoneyDisplay.text)
		{
			Label_MoneyDisplay.text = newmoneystring;
		}

	
	}
	
	#region Private Functions
	private void LinkToBridge()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		Menu_GameOverFailure_Bridge bridge = refholder.GetComponentFromRefGameObject<Menu_GameOverFailure_Bridge>("bridge.to.menu");
		
		bridge.MenuLogic = this;
	}
	
	protected void CreateMenu()
	{
		if (Menu_Root == null)
		{
			if (Menu_Prefab == null)
			{
				//find the refholder
				MenuPrefabRefHolder modelholderwithrefs = FindObjectOfType<MenuPrefabRefHolder>();

				GameObject outobj = null;
				
				if (modelholderwithrefs.GetMenuPrefabForMenu(EMenuType.GameOverFailure, out outobj, true) == true)
				{
					Menu_Prefab = outobj;
				}
				else
				{
					Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.GameOverFailure);
				}
			}
			
			if (Menu_Prefab != null)
			{
				UIRoot root = NGUIHelpers.GetFirstUIRoot();
				
				Menu_Root = NGUITools.AddChild(root.gameObject, Menu_Prefab);
			}
		}
	}

	protected void LinkToMenuElements()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		if (Label_MoneyDisplay == null)
			Label_MoneyDisplay = refholder.GetComponentFromRefGameObject<UILabel>("label.money.display.amount");
		
		if (Label_Button_PurchaseRebootText == null)
			Label_Button_PurchaseRebootText = refholder.GetComponentFromRefGameObject<UILabel>("label.purchase.reboot.button.text");
		
	}
	#endregion
	
	#region Public API Functions
	
	public GameObject GetMenuRoot()
	{
		return Menu_Root;
	}
	
	//called externally to be shown. Stage flow control is responsible for always keeping this ready just in case, calling LinkToBridge then GetMenuRoot
	public void ShowMenu(GameManagerStandard manager)
	{
		// Captured before the menu is created or activated, so MovePanelHierarchyToFront can place
		// this menu's panels from the depth that was free beforehand.
		int prevPanelDepth = UIPanel.nextUnusedDepth;
		
		if (Menu_Root == null)
		{
			this.CreateMenu();
			
		}
		else
		{
			NGUITools.SetActive(Menu_Root, true);
		}
		
		// Both link steps read Menu_Root's GameObjRefHolder, so they must follow CreateMenu. They
		// rerun on every show.
		this.LinkToBridge();
		this.LinkToMenuElements();
	
		NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, prevPanelDepth);	
			

		foreach(PlayMakerFSM fsm in PlayMakerFSM.FsmList)
				if (fsm != null) 
						fsm.SendEvent("MoveStanToFrontAndCenter");

		
		if (manager == null)
		{
			Debug.LogError("No valid game manager given to game over failure menu");
		}
		
		if (manager != null)
			Label_Button_PurchaseRebootText.text = string.Format(String_RebootLabel, manager.GetNewLivesPurchaseCost());
		
		// The click handlers use this without a null check, so ShowMenu must have run before any
		// of them.
		CurrentGameManager = manager;

		ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ShowGameFailMenu);

		
	}
	
	public void ClickedRestartLevel()
	{
		Debug.Log("restart");
		
		CurrentGameManager.RestartCurrentAttempt();
		
	}
	public void ClickedPurchaseNewLives()
	{
		Debug.Log("Reboot");
		
		bool newLivesGiven = CurrentGameManager.PurchaseNewLives();
		
		//got new lives, keep playing level, otherwise nothing else to do - manager should have shown appropriate
		//error meesage
		if (newLivesGiven)
		{
			// Only on success are the FSMs told to move back and the menu hidden, keeping
			// Menu_Root for the next failure.
			foreach(PlayMakerFSM fsm in PlayMakerFSM.FsmList)
				if (fsm != null) 
						fsm.SendEvent("MoveStanBackToOriginalPosition");
			
			NGUITools.SetActive(Menu_Root, false);
		}
		
	}
	public void ClickedReturnToMainframe()
	{
		Debug.Log("return to mainframe");
		
		CurrentGameManager.BeginLoadMainframeSelectionScene(true);
		
	}

	#endregion
	
}
