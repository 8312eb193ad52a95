/*
 * Fills and shows a detail panel describing one mainframe node's objective status.
 * ShowDetailedInfoPanelForNode hands the node and a fresh status object to
 * SetupDetailPanelLabelsForNodeState, then EnablePanel activates the panel.
 * SetupDetailPanelLabelsForNodeState looks up the node's texts in the editable-data singleton and
 * picks the title, status word, status colour and description from the node's availability and
 * completion. Status colours come by key from a MultiColorHolder on the same GameObject, with
 * white as the fallback. ClearSelectedNode hides the panel again.
 */
using UnityEngine;

public class Menu_Panel_SecondaryObjInfo : CoreMonoBehaviour {

  public const string PrimObjText = "Primary Objective";
  public const string SecObjText = "Secondary Objective";

  public const string LockedText = "LOCKED";
  public const string IncompleteText = "INCOMPLETE";
  public const string CompleteText = "COMPLETE";

  public GameObject SecondaryObjGroup;

  /// <summary>
  /// Set in Start but fetched again at every label setup, so the value from Start is always
  /// overwritten before use.
  /// </summary>
  protected MainframeNodeEditableData NodeSecondaryObjDescHolder;

  public UIPanel MyPanel;

  public UILabel Label_Static_MainframeSecondaryObj;
  public UILabel Label_Dyn_SecondaryObjStatus;
  public UILabel Label_Dyn_SecondaryObjDescription;

  protected override void Start() {

    base.Start();
    this.NodeSecondaryObjDescHolder = HACK_MainframeNodeEditableData.PrefabInstance;
  }
  public void ShowDetailedInfoPanelForNode(MainframeMenuSingleNode node, MainframeNodePlayerStatus doNotCacheNodeStatus)
  {

    // Labels are rewritten only for a non-null, validly initialised status; otherwise the panel is
    // still enabled and shows whatever the previous call left in the labels.
    if (doNotCacheNodeStatus != null && doNotCacheNodeStatus.ValidInit)
    {
          this.SetupDetailPanelLabelsForNodeState(node, doNotCacheNodeStatus);
    }

    EnablePanel();
  }

  private void SetupDetailPanelLabelsForNodeState(MainframeMenuSingleNode node, MainframeNodePlayerStatus doNotCacheNodeStatus)
  {

    MultiColorHolder mchold = base.GetComponent<MultiColorHolder>();

    NodeSecondaryObjDescHolder = HACK_MainframeNodeEditableData.PrefabInstance;

    NodeDataContainer nodeEditData;
    // A missing entry only logs an error; the branches below still run.
    if (!NodeSecondaryObjDescHolder.GetNodeEditDataForMainframeNode(node.MainframeID, node.NodeID, out nodeEditData))
    {
      Debug.LogError("No node editor config exists for node mainframe:" + node.MainframeID + " node:" + node.NodeID);
    }


    // A locked node still shows the primary-objective title. An availability that is neither
    // Locked nor Unlocked leaves every label unchanged.
    if (doNotCacheNodeStatus.PlayerAvailability == ENodeAvailability.Locked)
    {
      this.Label_Static_MainframeSecondaryObj.text = PrimObjText;
      Label_Dyn_SecondaryObjStatus.text = LockedText;
      Color statusColor = mchold.GetColorForKeyOrUseDefault("2nd.obj.locked", Color.white);
      Label_Dyn_SecondaryObjStatus.color = statusColor;
      Label_Dyn_SecondaryObjDescription.text = nodeEditData.NodeLockedDesription;
    }
    else if (doNotCacheNodeStatus.PlayerAvailability == ENodeAvailability.Unlocked)
    {
      // An unlocked node whose completion is neither Uncompleted nor Completed also leaves the
      // labels unchanged.
      if (doNotCacheNodeStatus.PlayerCompletion == ENodeCompletion.Uncompleted)
      {
        this.Label_Static_MainframeSecondaryObj.text = PrimObjText;
        this.Label_Dyn_SecondaryObjStatus.text = IncompleteText;
        Color statusColor = mchold.GetColorForKeyOrUseDefault("2nd.obj.incomplete", Color.white);
        this.Label_Dyn_SecondaryObjStatus.color = statusColor;
        Label_Dyn_SecondaryObjDescription.text = nodeEditData.NodeUnlockedPrimaryObjIncompleteDescription;
      }
      else if (doNotCacheNodeStatus.PlayerCompletion == ENodeCompletion.Completed)
      {
        // The secondary objective is shown only once the primary objective is completed and the
        // node actually defines a secondary objective.
        if (!NodeSecondaryObjDescHolder.HasSecondaryObj(node.MainframeID, node.NodeID))
        {
          Label_Static_MainframeSecondaryObj.text = PrimObjText;
          Label_Dyn_SecondaryObjStatus.text = CompleteText;
          Color statusColor = mchold.GetColorForKeyOrUseDefault("2nd.obj.complete", Color.white);
          Label_Dyn_SecondaryObjStatus.color = statusColor;
          Label_Dyn_SecondaryObjDescription.text = nodeEditData.NodeUnlockedPrimaryObjCompleteDescription;
        }
        else
        {
          // In this branch the description comes from the secondary-objective lookup below, not
          // from nodeEditData.
          if (!doNotCacheNodeStatus.SecondaryObjCompletion)
          {
            Label_Static_MainframeSecondaryObj.text = SecObjText;
            if (mchold != null)
            {
              Color statusColor = mchold.GetColorForKeyOrUseDefault("2nd.obj.incomplete", Color.white);
              Label_Dyn_SecondaryObjStatus.color = statusColor;
            }
            Label_Dyn_SecondaryObjStatus.text = IncompleteText;
          }
          else
          {
            Label_Static_MainframeSecondaryObj.text = SecObjText;
            if (mchold != null)
            {
              Color statusColor = mchold.GetColorForKeyOrUseDefault("2nd.obj.complete", Color.white);
              Label_Dyn_SecondaryObjStatus.color = statusColor;
            }
            Label_Dyn_SecondaryObjStatus.text = CompleteText;
          }
         
          if (NodeSecondaryObjDescHolder != null)
          {
            string secondaryObjDesc;
            this.NodeSecondaryObjDescHolder.GetSecondaryObjDescriptionFor(node.MainframeID, node.NodeID, out secondaryObjDesc);
            Label_Dyn_SecondaryObjDescription.text = secondaryObjDesc;
          }
          else
          {
            Label_Dyn_SecondaryObjDescription.text = "Failure to find secondary obj string holder";
          }
        }
      }
    }
  }

  /// <summary>
  /// Deselecting only hides the panel; the label texts stay as they were until the next setup.
  /// </summary>
  public void ClearSelectedNode()
  {

    this.DisablePanel();
  }

  public void DisablePanel()
  {
    // Activating or deactivating MyPanel's GameObject shows or hides the whole panel together with
    // its child labels.
    NGUITools.SetActive(MyPanel.gameObject, false);
  }

  public void EnablePanel()
  {
    NGUITools.SetActive(MyPanel.gameObject, true);
  }
}
