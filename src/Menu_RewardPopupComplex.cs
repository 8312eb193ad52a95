/*
 * Shows a paged popup of reward transcripts. ShowMenu creates or reactivates the menu, links the
 * bridge and widgets, and brings its panels to the front. It then keeps only the transcripts that
 * RewardPresentationManager.ShowEntryForTranscript accepts and displays the first of them. The
 * arrow buttons step CurrentRewardDisplayIndex through UpdatePanelNavigationDisplayForRewardIndex,
 * which clamps the index and refreshes the description, optional icon, "n/total" label and arrows.
 * The share buttons post text built from the current page's transcript. IsShowing is true from
 * ShowMenu until CloseMenu.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The menu for the complex reward popup.
/// </summary>
public class Menu_RewardPopupComplex : CoreMonoBehaviour
{
    #region Public Refs
    /// <summary>
    /// If this is null, CreateMenu looks up the prefab through MenuPrefabRefHolder using
    /// EMenuType.RewardDisplayComplex.
    /// </summary>
    public GameObject Menu_Prefab;
    public GameObject Menu_Root;

    public GameObject HierarchyPostToFacebook;
    public GameObject HierarchyPostToTwitter;

    /// <summary>
    /// Shows the one-based page position as "current/total".
    /// </summary>
    public UILabel Label_TabNavigationDisplay;

    public UIButton Btn_Arrow_PrevPanel;
    public UIButton Btn_Arrow_NextPanel;

    public UILabel Label_RewardDescription;

    // Icon for the inventory item of the reward.
    public UITexture Img_InventoryIcon;
    #endregion 

    #region Members
    // Toggling hud off when rewards are showing.
    protected bool IsShowing;

    /// <summary>
    /// Zero-based index into RewardDisplayList of the page on screen. It is only set from a clamped
    /// value.
    /// </summary>
    protected int CurrentRewardDisplayIndex = 0;
    /// <summary>
    /// Stored so each page's description text can come from the same manager that filtered the
    /// list.
    /// </summary>
    protected RewardPresentationManager RewardPresForDisplayList;
    /// <summary>
    /// Cleared and refilled on every ShowMenu, and kept after CloseMenu until the next ShowMenu.
    /// </summary>
    public List<RewardAndUnlockTranscript> RewardDisplayList = new List<RewardAndUnlockTranscript>();
    #endregion

    #region Local One-Time menu creation code stuff
    // Create the Menu (Duh) from the prefab if it hasn't been defined.
    protected void CreateMenu()
    {
        // Build the menu!
        if (Menu_Root == null)
        {
            // If we don't have a set menu prefab, we'll go searching
            // for it using a developer defined master object that should 
            // be placed within the scene
            if (Menu_Prefab == null)
            {
                MenuPrefabRefHolder menuPrefabs = Object.FindObjectOfType<MenuPrefabRefHolder>();
                GameObject tempMenuPrefab = null;
                if (menuPrefabs.GetMenuPrefabForMenu( EMenuType.RewardDisplayComplex, out tempMenuPrefab, true))
                {
                    Menu_Prefab = tempMenuPrefab;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.RewardDisplayComplex); 
                }
            }

            if(Menu_Prefab != null)
            {
                UIRoot uiRoot = NGUIHelpers.GetFirstUIRoot();
                Menu_Root = NGUITools.AddChild(uiRoot.gameObject, Menu_Prefab);
            }
            else
            {
                // Can't proceed at all, we don't have a static prefab attached
            }
        }   
    }

    // Called after CreateMenu, and MenuRoot needs to be setup for use
    protected void LinkToMenuElements()
    {
        // This repeats on every ShowMenu, but only fields that are still null are fetched.
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        if (Label_TabNavigationDisplay == null)
        {
            Label_TabNavigationDisplay = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.tab.navigation.display");
        }

        if(Btn_Arrow_PrevPanel == null)
        {
            Btn_Arrow_PrevPanel  = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.arrow.prev.panel");
        }

        if(Btn_Arrow_NextPanel == null)
        {
            Btn_Arrow_NextPanel = menuObjRefHolder.GetComponentFromRefGameObject<UIButton>("btn.arrow.next.panel");
        }

        if(Label_RewardDescription == null)
        {
            Label_RewardDescription = menuObjRefHolder.GetComponentFromRefGameObject<UILabel>("label.reward.summary");
        }

        if(Img_InventoryIcon == null)
        {
            Img_InventoryIcon = menuObjRefHolder.GetComponentFromRefGameObject<UITexture>("uitexture.inventory.icon");
        }

        if (HierarchyPostToFacebook == null)
        {
            // The lookup writes the found object straight into the field through the ref
            // parameter.
            menuObjRefHolder.GetReferenceFromStringKey("hierarchy.post.facebook", ref HierarchyPostToFacebook, true);
        }

        if(HierarchyPostToTwitter == null)
        {
            menuObjRefHolder.GetReferenceFromStringKey("hierarchy.post.twitter", ref HierarchyPostToTwitter, true);
        }
    }


    /// <summary>
    /// Sets the bridge's MenuLogic to this object so button events from the prefab reach this
    /// object.
    /// </summary>
    private void LinkToBridge()
    {
        GameObjRefHolder menuObjRefHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        Menu_RewardPopupComplex_Bridge bridge = menuObjRefHolder.GetComponentFromRefGameObject<Menu_RewardPopupComplex_Bridge>("bridge.to.menu");
        bridge.MenuLogic = this; 
    }

    #endregion

    #region Basic Interface Methods

    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }

    #endregion

    #region Post To Facebook / Twitter

    /// <summary>
    /// Posts to Facebook only when the current page's transcript yields post text for its type.
    /// Otherwise nothing is sent.
    /// </summary>
    public void ClickedPostToFacebook()
    {
        RewardAndUnlockTranscript tranny = RewardDisplayList[CurrentRewardDisplayIndex];
        if (tranny != null)
        {
            SyratorDebug.CustomDebugEditorLog("Post To Fb: " + tranny.RecordType.ToString());

            string facebookPostResult;
            // Only try and post if the transcript supports it... 
            if (tranny.HasFacebookSupportForType(out facebookPostResult))
            {
                Debug.Log("Attempting to post to facebook string of length:" + facebookPostResult.Length);
                Debug.Log("Attempting to facebook post string:" + facebookPostResult);
                // Attempt the post 
                SyratorFacebookManager.GetManager().PostMessage(facebookPostResult);
            }
        }

    }

    /// <summary>
    /// Sends the tweet with the generic tweet analytics event, only if the current transcript
    /// yields tweet text.
    /// </summary>
    public void ClickedPostToTwitter()
    {
        RewardAndUnlockTranscript tranny = RewardDisplayList[CurrentRewardDisplayIndex];
        if (tranny != null)
        {
            SyratorDebug.CustomDebugEditorLog("Post to Twitter: " + tranny.RecordType.ToString());

            string tweet;
            if (tranny.HasTwitterSupportForType(out tweet))
            {
                Debug.Log("Attempting to tweet string of length:" + tweet.Length);
                Debug.Log("Attempting to tweet string:" + tweet);
                SyratorTwitterManager.GetManager().SendTweet(tweet, EAnalyticEvent.TweetedGeneric);
            }
        }
    }

    #endregion

    #region Stuff Pertaining to Navigation IDX 
    /// <summary>
    /// Asking past either end is clamped, so it just redisplays the same page. For example, with 3
    /// pages at index 2, Next requests 3 and stays on 2.
    /// </summary>
    public void ClickNextPanel()
    {
        UpdatePanelNavigationDisplayForRewardIndex(CurrentRewardDisplayIndex + 1);
    }

    public void ClickPrevPanel()
    {
        UpdatePanelNavigationDisplayForRewardIndex(CurrentRewardDisplayIndex - 1);
    }

    #endregion

    #region Particles Effects Setup Code - might need to move if I want to reuse. 

    /// <summary>
    /// Does nothing when the particle factory or its prefab is missing. Otherwise it spawns the
    /// particle at the menu root shifted by -1 on z and destroys it after 2 seconds.
    /// </summary>
    protected void SpawnMenuOpenedParticle()
    {
        GameObject rewardMenuParticle = HACK_ShapeParticleFactory.Instance != null ? HACK_ShapeParticleFactory.Instance.GetUIRewardMenuParticlePrefab() : null;

        // Create our particle if it's available. 
        if (rewardMenuParticle != null)
        {
            // Set our position at the frist UiRoot's position.
            // it's likely all others will be in the same transform location 

            Vector3 newParticlePos = Menu_Root.transform.position;
            newParticlePos.z = newParticlePos.z - 1.0f;

            if (rewardMenuParticle != null)
            {
                GameObject instance = GameObject.Instantiate(rewardMenuParticle, newParticlePos, rewardMenuParticle.transform.rotation) as GameObject;
                GameObject.Destroy(instance, 2.0f); 
            }
        }
    }


    #endregion

    #region External Facing 

    // Stub for smooth transition - Hide HUD/Particles
    public bool IsShowingMenu()
    {
        return IsShowing;
    }


    /// <summary>
    /// Returns the unlocked inventory icon only when the item ID is valid, config data exists and
    /// the icon is a Texture2D. A null result makes the page hide its icon.
    /// </summary>
    public Texture2D GetIconForTranscriptIfNeeded(RewardAndUnlockTranscript tranny)
    {
        // Return if invalid item id
        if (tranny.UnifiedInventoryItemID != EInventoryID.INVALID)
        {
            UnifiedInventoryConfigDataContainer config;
            if (HACK_UnifiedInventoryConfigData.PrefabInstance.GetInventoryConfigData(tranny.UnifiedInventoryItemID, out config))
            {
                if(config.InvUnlockedIcon as Texture2D != null)
                {
                    return config.InvUnlockedIcon as Texture2D;
                }
            }
        }

        return null;
    }

    #endregion

    #region Internal Code stuff 

    /// <summary>
    /// Keeps the manager, rebuilds the list from the accepted transcripts in their original order
    /// and shows page 0.
    /// </summary>
    private void SetupPanelsForTranscripts(RewardPresentationManager manager, List<RewardAndUnlockTranscript> rewardTranscript)
    {
        RewardPresForDisplayList = manager;
        RewardDisplayList.Clear();

        foreach(RewardAndUnlockTranscript tranny in rewardTranscript)
        {
            if(manager.ShowEntryForTranscript(tranny))
            {
                RewardDisplayList.Add(tranny);
            }
        }


        UpdatePanelNavigationDisplayForRewardIndex(0);

        
    }

    /// <summary>
    /// An empty list logs an error and returns, leaving the widgets as they were. Otherwise the
    /// index is clamped and the page is drawn. For example, with 4 entries and a request for 5, the
    /// index becomes 3, the label reads "4/4", and only Prev is shown. A single entry hides both
    /// arrows.
    /// </summary>
    private void UpdatePanelNavigationDisplayForRewardIndex(int newRewardListIndex)
    {
        if(RewardDisplayList.Count == 0)
        {
            Debug.LogError("UpdatePanelNavigationDisplayForRewardIndex() call with RewardDisplayList size of 0, rewardListIndex param:" + newRewardListIndex + " can't show reward");
            return;
        }

        newRewardListIndex = Mathf.Clamp(newRewardListIndex, 0, RewardDisplayList.Count - 1); 

        int numPotentialDisplays = RewardDisplayList.Count;
        RewardAndUnlockTranscript newDisplayReward = RewardDisplayList[newRewardListIndex];


        CurrentRewardDisplayIndex = newRewardListIndex;
        Label_RewardDescription.text = RewardPresForDisplayList.GetStringForEvent(newDisplayReward); 

        Texture2D inventoryIcon = GetIconForTranscriptIfNeeded(newDisplayReward);

        if(inventoryIcon != null)
        {
            NGUITools.SetActive(Img_InventoryIcon.gameObject, true);
            Img_InventoryIcon.mainTexture = inventoryIcon; 
        }
        else
        {
            NGUITools.SetActive(Img_InventoryIcon.gameObject, false); 
        }

        int displayIndex = newRewardListIndex + 1; 
        Label_TabNavigationDisplay.text = string.Format("{0}/{1}", displayIndex, numPotentialDisplays);

        if (numPotentialDisplays == 1)
        {
            NGUITools.SetActive(Btn_Arrow_PrevPanel.gameObject, false);
            NGUITools.SetActive(Btn_Arrow_NextPanel.gameObject, false);
        }
        else if (newRewardListIndex == 0)
        {
            NGUITools.SetActive(Btn_Arrow_PrevPanel.gameObject, false);
            NGUITools.SetActive(Btn_Arrow_NextPanel.gameObject, true);
        }
        else if (newRewardListIndex == (numPotentialDisplays - 1))
        {
            // We're on at the end. 
            NGUITools.SetActive(Btn_Arrow_PrevPanel.gameObject, true);
            NGUITools.SetActive(Btn_Arrow_NextPanel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(Btn_Arrow_PrevPanel.gameObject, true);
            NGUITools.SetActive(Btn_Arrow_NextPanel.gameObject, true);
        }
    }

    #endregion


    #region Even More EXTERNAL INTERFACE - Integrating with bridge

    /// <summary>
    /// The depth is read before creation so the moved panels land above existing ones. The root is
    /// activated whether it is new or reused. The transcripts are set up only after the widgets are
    /// linked, because setup writes to those widgets.
    /// </summary>
    public void ShowMenu(RewardPresentationManager manager, List<RewardAndUnlockTranscript> rewardTranscript)
    {
        // Unused depth needs to be pre-calced prior to generation, we need to do nasty
        // hierarchy movement at the end for this. 
        int menuDepth = UIPanel.nextUnusedDepth; 

        if (Menu_Root == null)
        {
            CreateMenu();
        }
        
        NGUITools.SetActive(Menu_Root, true);

        LinkToBridge();
        LinkToMenuElements();

        // If GenerateStuffProperly - done after bridge and menu elements
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, menuDepth);

        //  Must occur after above call. 
        SetupPanelsForTranscripts(manager, rewardTranscript);

        // The flag is raised only after the first page is drawn, and then the opening particle is
        // spawned.
        IsShowing = true;
        SpawnMenuOpenedParticle();
    }

    /// <summary>
    /// Clears IsShowing and deactivates the root. The instance and list are kept for the next
    /// ShowMenu.
    /// </summary>
    public void CloseMenu()
    {
        IsShowing = false; 
        NGUITools.SetActive(Menu_Root, false);   
    }
    #endregion

}
