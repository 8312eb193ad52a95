using UnityEngine;

public class Menu_Panel_SecondaryObjInfo : CoreMonoBehaviour {

  public const string PrimObjText = "Primary Objective";
  public const string SecObjText = "Secondary Objective";

  public const string LockedText = "LOCKED";
  public const string IncompleteText = "INCOMPLETE";
  public const string CompleteText = "COMPLETE";

  public GameObject SecondaryObjGroup;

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

    NodeDataContainer easyDat;
    if (!NodeSecondaryObjDescHolder.GetNodeEditDataForMainframeNode(node.MainframeID, node.NodeID, out easyDat))
    {
      Debug.LogError("No node editor config exists for node mainframe:" + node.MainframeID + " node:" + node.NodeID);
    }


    if (doNotCacheNodeStatus.PlayerAvailability == ENodeAvailability.Locked)
    {
      this.Label_Static_MainframeSecondaryObj.text = PrimObjText;
      Label_Dyn_SecondaryObjStatus.text = LockedText;
      Color jtyjhsjf = mchold.GetColorForKeyOrUseDefault("2nd.obj.locked", Color.white);
      Label_Dyn_SecondaryObjStatus.color = jtyjhsjf;
      Label_Dyn_SecondaryObjDescription.text = easyDat.NodeLockedDesription;
    }
    else if (doNotCacheNodeStatus.PlayerAvailability == ENodeAvailability.Unlocked)
    {
      if (doNotCacheNodeStatus.PlayerCompletion == ENodeCompletion.Uncompleted)
      {
        this.Label_Static_MainframeSecondaryObj.text = PrimObjText;
        this.Label_Dyn_SecondaryObjStatus.text = IncompleteText;
        Color jtyfjhfjf = mchold.GetColorForKeyOrUseDefault("2nd.obj.incomplete", Color.white);
        this.Label_Dyn_SecondaryObjStatus.color = jtyfjhfjf;
        Label_Dyn_SecondaryObjDescription.text = easyDat.NodeUnlockedPrimaryObjIncompleteDescription;
      }
      else if (doNotCacheNodeStatus.PlayerCompletion == ENodeCompletion.Completed)
      {
        if (!NodeSecondaryObjDescHolder.HasSecondaryObj(node.MainframeID, node.NodeID))
        {
          Label_Static_MainframeSecondaryObj.text = PrimObjText;
          Label_Dyn_SecondaryObjStatus.text = CompleteText;
          Color jtc = mchold.GetColorForKeyOrUseDefault("2nd.obj.complete", Color.white);
          Label_Dyn_SecondaryObjStatus.color = jtc;
          Label_Dyn_SecondaryObjDescription.text = easyDat.NodeUnlockedPrimaryObjCompleteDescription;
        }
        else
        {
          if (!doNotCacheNodeStatus.SecondaryObjCompletion)
          {
            Label_Static_MainframeSecondaryObj.text = SecObjText;
            if (mchold != null)
            {
              Color jtyjhsjf = mchold.GetColorForKeyOrUseDefault("2nd.obj.incomplete", Color.white);
              Label_Dyn_SecondaryObjStatus.color = jtyjhsjf;
            }
            Label_Dyn_SecondaryObjStatus.text = IncompleteText;
          }
          else
          {
            Label_Static_MainframeSecondaryObj.text = SecObjText;
            if (mchold != null)
            {
              Color jtyjhsjf = mchold.GetColorForKeyOrUseDefault("2nd.obj.complete", Color.white);
              Label_Dyn_SecondaryObjStatus.color = jtyjhsjf;
            }
            Label_Dyn_SecondaryObjStatus.text = CompleteText;
          }
         
          if (NodeSecondaryObjDescHolder != null)
          {
            string temphkv;
            this.NodeSecondaryObjDescHolder.GetSecondaryObjDescriptionFor(node.MainframeID, node.NodeID, out temphkv);
            Label_Dyn_SecondaryObjDescription.text = temphkv;
          }
          else
          {
            Label_Dyn_SecondaryObjDescription.text = "Failure to find secondary obj string holder";
          }
        }
      }
    }
  }

  public void ClearSelectedNode()
  {

    this.DisablePanel();
  }

  public void DisablePanel()
  {
    NGUITools.SetActive(MyPanel.gameObject, false);
  }

  public void EnablePanel()
  {
    NGUITools.SetActive(MyPanel.gameObject, true);
  }
}
