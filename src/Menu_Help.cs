/*
 * Shows the help menu by instantiating its prefab under the first NGUI root on demand, pointing
 * the prefab's bridge back here and bringing its panels to the front. NotifyMenuClosed destroys
 * the instance after 0.1 s and clears Menu_Root, so the next ShowMenu builds a fresh copy from the
 * cached prefab.
 */
using UnityEngine;

public class Menu_Help : CoreMonoBehaviour 
{
	
	public GameObject Menu_Prefab;
	public GameObject Menu_Root= null;
	
	
	protected override void Awake()
	{
		base.Awake();
		
	}
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
	}
	
	#region Private Functions
	
	private void LinkToBridge()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		Menu_Help_Bridge bridge = refholder.GetComponentFromRefGameObject<Menu_Help_Bridge>("bridge.to.menu");
		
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
				
				if (modelholderwithrefs.GetMenuPrefabForMenu(EMenuType.HelpNavigator, out outobj, true) == true)
				{
					Menu_Prefab = outobj;
				}
				else
				{
					Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.HelpNavigator);
				}
			}
			
			if (Menu_Prefab != null)
			{
				UIRoot root = NGUIHelpers.GetFirstUIRoot();
				
				Menu_Root = NGUITools.AddChild(root.gameObject, Menu_Prefab);
			}
		}
	}
	
	/// <summary>
	/// No elements are looked up here; it only warns when the instantiated menu lacks a
	/// GameObjRefHolder.
	/// </summary>
	protected void LinkToMenuElements()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		
		if (refholder == null)
		{
			Debug.LogWarning("Unable to find a GameObjRefHolder for menu:"+Menu_Root.name);
		}
	}

	#endregion
	
	#region Public API Functions
	

	public GameObject GetMenuRoot()
	{
		return Menu_Root;
	}
	
	//called externally to be shown. Stage flow control is responsible for always keeping this ready just in case, calling LinkToBridge then GetMenuRoot
	public void ShowMenu()
	{
		// Read before the menu exists, so its panels are placed from the depth that was free
		// beforehand.
		int prevPanelDepth = UIPanel.nextUnusedDepth;
		
		if (Menu_Root == null)
		{
			this.CreateMenu();

		}
		else
		{
			NGUITools.SetActive(Menu_Root, true);
		}

		this.LinkToBridge();
		this.LinkToMenuElements();
		
		NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, prevPanelDepth);	

		
	}
    
	public void NotifyMenuClosed()
	{
		Debug.Log("Menu Closed");
		
		GameObject.Destroy(Menu_Root, 0.1f);
		// Cleared at once, although destruction is delayed, so a ShowMenu in the meantime creates
		// a new instance instead of reusing the one being destroyed.
		Menu_Root = null;
	}

	#endregion

}
