/*
 * Holds the player's progress for every mainframe as a list of MainframePlayerStatus entries, each
 * listing that mainframe's node statuses. Awake builds the list from the editable node config.
 * DeterminePlayerProgressionFromProfile then copies completion flags from the saved profile and
 * works out which nodes are unlocked from each node's static unlock conditions. Three flags mark
 * these stages so each runs once unless a forced recalculation clears them. Lookups return nothing
 * until the static stage has run, and menu components read results through the lookup methods and
 * GetNextNodePlayerShouldAttempt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;



public class MainframePlayerProgressionTable : CoreMonoBehaviour
{
    /// <summary>
    /// The stages in order are static config, then profile completion, then unlock calculation.
    /// Clearing all three flags makes the next DeterminePlayerProgressionFromProfile call rebuild
    /// everything.
    /// </summary>
    protected bool ProgressionInitializedToStaticData;
    protected bool ProgressionInitializedToProfileData;
    protected bool ProgressionUnlocksCalculated;
    /// <summary>
    /// Replaced by a new list on every static initialization, so status objects held from before a
    /// forced recalculation no longer belong to the table.
    /// </summary>
    public List<MainframePlayerStatus> MainframesPlayerProgression = new List<MainframePlayerStatus>();

    
    protected override void Awake()
    {
        base.Awake();
        this.InitializeInternalDataFromNodeConfigData();
    }

    private void InitializeInternalDataFromNodeConfigData()
    {
        // Starting a fresh list drops any completion and availability already applied; the later
        // stages restore them.
        this.MainframesPlayerProgression = new List<MainframePlayerStatus>();
        foreach (NodeDataContainer nodeData in HACK_MainframeNodeEditableData.PrefabInstance.NodeEditData)
        {
            // Confirm the specified node ID container is actually valid before attempting to do anything with it!
            if (! nodeData.IsValid() )
            {
                Debug.LogWarning("Invalid node container found, skipping. mID:" + nodeData.MainframeID + " nID:" + nodeData.NodeID + " nT:" + nodeData.NodeType);
                continue;
            }

            // Mainframe entries are created the first time a mainframe appears in the config, so
            // the list order follows config order. GetNextNodePlayerShouldAttempt depends on that
            // order.
            MainframePlayerStatus mainframe = this.MainframesPlayerProgression.Find( main => main.MainframeID == nodeData.MainframeID);
            if( mainframe == null )
            {
                mainframe = new MainframePlayerStatus( nodeData.MainframeID);
                this.MainframesPlayerProgression.Add( mainframe);
            }

            // Duplicates are detected by NodeID and NodeType together. The same NodeID with a
            // different type is still added, and ID-only lookups in MainframePlayerStatus then
            // return whichever of the two was added first.
            MainframeNodePlayerStatus nodeCheck = mainframe.NodeUnlockMap.Find( node => node.NodeID == nodeData.NodeID && node.NodeType == nodeData.NodeType);
            if( nodeCheck == null )
            {
                mainframe.NodeUnlockMap.Add(new MainframeNodePlayerStatus( nodeData.MainframeID, nodeData.NodeID, nodeData.NodeType) );
            }
            else
            {
                Debug.LogError("Duplicate mainframe/node/type node detected: mID:" + nodeData.MainframeID + " nID:" + nodeData.NodeID + " nT:" + nodeData.NodeType);
            }
        }

        this.ProgressionInitializedToStaticData = true;
    }

    /// <summary>
    /// Returns false with a null status when static data is not built yet or the mainframe has no
    /// entry.
    /// </summary>
    public bool GetMainframePlayerStatus(EMainframeID mainframeID, out MainframePlayerStatus mainframe)
    {
        bool found = false;
        mainframe = null;

        if (this.ProgressionInitializedToStaticData)
        {
            mainframe = this.MainframesPlayerProgression.Find(temp => temp.MainframeID == mainframeID);
            if (mainframe != null)
            {
                found = true;
            }
        }

        return found;
    }

    /// <summary>
    /// The node search inside the mainframe matches on NodeID only, not on type.
    /// </summary>
    public bool GetMainframeNodePlayerStatus(EMainframeID mainframeID, ENodeID nodeID, out MainframeNodePlayerStatus node)
    {
        bool found = false;
        node = null;

        if (this.ProgressionInitializedToStaticData)
        {
            MainframePlayerStatus mainframe = this.MainframesPlayerProgression.Find(temp => temp.MainframeID == mainframeID);
            if (mainframe != null)
            {
                found = mainframe.GetPlayerStatusForNodeID(nodeID, out node);
            }
        }

        return found;
    }

    public bool GetMainframeNodePlayerStatusAsIntID(int mainframeID, int nodeID, out MainframeNodePlayerStatus node)
    {
        bool found = false;
        node = null;

        if (this.ProgressionInitializedToStaticData)
        {
            // Same as the enum version but compares integer IDs, which is the form save data uses.
            MainframePlayerStatus mainframe = this.MainframesPlayerProgression.Find(temp => temp.MainframePsAsIntID == mainframeID);
            if (mainframe != null)
            {
                found = mainframe.GetPlayerStatusForNodeAsIntID(nodeID, out node);
            }
        }

        return found;
    }
    
    /// <summary>
    /// A node that is missing or not yet built counts as not completed.
    /// </summary>
    public bool DidPlayerCompletedMainframeNode(EMainframeID mainframeID, ENodeID nodeID)
    {
        bool completed = false;

        MainframeNodePlayerStatus node;
        if (this.GetMainframeNodePlayerStatus(mainframeID, nodeID, out node))
        {
            completed = node.PlayerCompletion == ENodeCompletion.Completed;
        }

        return completed;
    }


    /// <summary>
    /// Scans mainframes and nodes in list order, which is config order, and returns the first node
    /// that is uncompleted, unlocked, and neither Reward nor None. Returns null when there is none.
    /// A node still in None availability is never picked, so unlocks must be calculated first for
    /// this to find anything.
    /// </summary>
    public MainframeNodePlayerStatus GetNextNodePlayerShouldAttempt()
    {
        //  Linq select many to get all mainframe nodes
        //  Linq where filter nodes to non-completed, unlocked, non-reward nodes
        //  Linq select to get NPS-ns
        //  Linq first or default to get node

        IEnumerable<MainframeNodePlayerStatus> stuff = this.MainframesPlayerProgression
                                                    .SelectMany( m => m.NodeUnlockMap
                                                                    , (m,n) => new { m = m, n = n } )
                                                    .Where( a => a.n.PlayerCompletion == ENodeCompletion.Uncompleted 
                                                                && a.n.PlayerAvailability == ENodeAvailability.Unlocked
                                                                && ( a.n.NodeType != EMainframeNodeType.Reward 
                                                                && a.n.NodeType != EMainframeNodeType.None ) )
                                                    .Select( a => a.n );

        MainframeNodePlayerStatus nodeToReturn = stuff.FirstOrDefault();

        if (nodeToReturn != null)
        {
            Debug.Log("Found node valid:" + nodeToReturn.ValidInit +
                        " m:" + nodeToReturn.MainframeID +
                        " n:" + nodeToReturn.NodeID +
                        " avail:" + nodeToReturn.PlayerAvailability +
                        " type:" + nodeToReturn.NodeType);
        }
        else
        {
            Debug.LogWarning("Didn't find any node");
        }

        return nodeToReturn;
    }


    /// <summary>
    /// Without force, each stage runs only if its flag is clear, so repeated calls after a full
    /// success do nothing beyond the profile lookup. With force, the status list is rebuilt, then
    /// the profile is applied again, then all unlocks are calculated again.
    /// </summary>
    public void DeterminePlayerProgressionFromProfile( ProfileManager profile, bool forceRecalc)
    {
        if (forceRecalc)
        {
            this.ProgressionInitializedToStaticData = false;
            this.ProgressionInitializedToProfileData = false;
            this.ProgressionUnlocksCalculated = false;
        }

        if (!this.ProgressionInitializedToStaticData)
        {
            this.InitializeInternalDataFromNodeConfigData();
        }

        
        List<MainframeNodeProgressionSaveData> progressionData;
        // If the save lookup fails, neither later stage runs and both flags stay false, so the
        // next call retries them.
        if (profile.GetMainframeNodeProgressionSaveDataShallowCopy(out progressionData))
        {
            if (!this.ProgressionInitializedToProfileData)
            {
                foreach (MainframeNodeProgressionSaveData currentNode in progressionData)
                {
                    if (currentNode != null)
                    {
                        MainframeNodePlayerStatus nodeStatus;
                        // Save entries whose mainframe or node is not in the config are logged and
                        // skipped.
                        if (this.GetMainframeNodePlayerStatusAsIntID(currentNode.MainframeID, currentNode.NodeID, out nodeStatus))
                        {
                            // Only completion is copied from the save; availability is always
                            // calculated afresh afterwards.
                            nodeStatus.PlayerCompletion = currentNode.PrimaryObjectiveComplete == true ? ENodeCompletion.Completed : ENodeCompletion.Uncompleted;
                            nodeStatus.SecondaryObjCompletion = currentNode.SecondaryObjectiveComplete;
                        }
                        else
                        {
                            Debug.LogWarning("Mainframe node player status not found for node progression specified mainframe ID:" + currentNode.MainframeID + " node ID:" + currentNode.NodeID);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("empty progression data in data copy");
                    }
                }
                
                this.ProgressionInitializedToProfileData = true;
            }

            if( ! this.ProgressionUnlocksCalculated) 
            {
                // Unlock checks read other nodes' completion and never their availability, so the
                // order mainframes are processed in does not change the result.
                foreach (MainframePlayerStatus mainframe in this.MainframesPlayerProgression)
                {
                    this.CalculateMainframeNodeUnlocksFromNodeUnlockMap(mainframe);
                }

                this.ProgressionUnlocksCalculated = true;
            }            
        }
        else
        {
            Debug.LogError("Horribly failed to look up player saved data for their mainframe progression");
        }
    }

    /// <summary>
    /// Each entry maps an integer node ID to a completion state. Enum.IsDefined rejects values cast
    /// from ints that match no declared member, for example a stored 99, before any status is
    /// changed.
    /// </summary>
    private void ApplyPlayerNodeUnlocksToNodeUnlockMap( MainframePlayerStatus mainframe, Dictionary<int, ENodeCompletion> playerNodeUnlocks)
    {
        foreach (var nodeUnlock in playerNodeUnlocks)
        {
            if( Enum.IsDefined(typeof(ENodeCompletion), nodeUnlock.Value) )
            {
                int nodeID = nodeUnlock.Key;
                ENodeCompletion unlockState = nodeUnlock.Value;
                MainframeNodePlayerStatus targetNode;
                if (mainframe.GetPlayerStatusForNodeAsIntID(nodeID, out targetNode))
                {
                    targetNode.PlayerCompletion = unlockState;
                }
                else
                {
                    Debug.LogError("Failed to find player node unlock info for node ID " + nodeID);
                }
            }
            else
            {
                    Debug.LogError( nodeUnlock + " is NOT defined for node unlock");
            }
        }
    }


    /// <summary>
    /// Evaluates only nodes still at None or UnDetermined; nodes already Locked or Unlocked keep
    /// their value. A node is Unlocked only if every one of its conditions passes, so a node with
    /// no conditions unlocks at once. Example: conditions require node 2 of the same mainframe to
    /// be Completed and a reward path to be open. If node 2 is Completed but the path is closed,
    /// availabilityCalculated turns false and the node becomes Locked.
    /// </summary>
    private void CalculateMainframeNodeUnlocksFromNodeUnlockMap( MainframePlayerStatus mainframe)
    {
        for (int i = 0; i < mainframe.NodeUnlockMap.Count; ++i)
        {
            MainframeNodePlayerStatus node = mainframe.NodeUnlockMap[i];

            if (node.PlayerAvailability == ENodeAvailability.None || node.PlayerAvailability == ENodeAvailability.UnDetermined)
            {
                MainframeNodeStaticData nodeStaticData = null;
                if( MainframesStaticDataTable.Data.GetMainframeNodeStaticData( node.MainframeNpsAsIntID, node.NodeNpsAsIntID, out nodeStaticData ) )
                {
                    bool availabilityCalculated = true;
                    for (int unlockCondGI = 0; unlockCondGI < nodeStaticData.UnlockConditions.Count; ++unlockCondGI)
                    {
                        UnlockCondition unlockCond = nodeStaticData.UnlockConditions[unlockCondGI];

                        // for node completion, two types.  one where check is done within same mainframe menu, and one that requires cross mainframe side check,
                        // with the second method, have to check mainframe node provided based on mainframe ID for node
                        if (unlockCond is UnlockCondition_NodeCompleted)
                        {
                            UnlockCondition_NodeCompleted nodeCompleted = unlockCond as UnlockCondition_NodeCompleted;
                            
                            MainframeNodePlayerStatus targetCompletedNode;
                            // A condition on the same mainframe searches this entry directly. Any
                            // other mainframe goes through the table-wide lookup, which needs that
                            // mainframe to exist in the config.
                            if (nodeCompleted.MainframeForNodeID == mainframe.MainframeID)
                            {
                                mainframe.GetPlayerStatusForNodeID(nodeCompleted.NodeThatMustBeCompletedID, out targetCompletedNode);
                            }
                            else
                            {
                                this.GetMainframeNodePlayerStatus(nodeCompleted.MainframeForNodeID, nodeCompleted.NodeThatMustBeCompletedID, out targetCompletedNode);
                            }
                            
                            // A dependency that cannot be found keeps the node Locked rather than
                            // unlocking it.
                            if (targetCompletedNode != null)
                            {
                                if (targetCompletedNode.PlayerCompletion != ENodeCompletion.Completed)
                                {
                                    availabilityCalculated = false;
                                }
                            }
                            else
                            {
                                Debug.Log("Failed to find target node for cross mainframe node dependency on mID:" + nodeCompleted.MainframeForNodeID + " nID:" + nodeCompleted.NodeThatMustBeCompletedID);
                                availabilityCalculated = false;
                            }
                        }
                        else if (unlockCond is UnlockCondition_RewardPathUnlocked)
                        {
                            UnlockCondition_RewardPathUnlocked rewardReq = unlockCond as UnlockCondition_RewardPathUnlocked;
                            // Reward path state is read from the profile singleton, not from this
                            // table.
                            if( ! HACK_ProfileManagerSingleton.Instance.IsRewardPathUnlocked(rewardReq.RewardPathID) )
                            {
                                availabilityCalculated = false;
                            }
                        }
                        else
                        {
                            // An unrecognised condition type is logged but does not lock the node.
                            Debug.LogError("Unrecognized unlock condition " + unlockCond + " type " + unlockCond.GetType() );
                        }
                    }

                    if (availabilityCalculated)
                    {
                        node.PlayerAvailability = ENodeAvailability.Unlocked;
                    }
                    else
                    {
                        node.PlayerAvailability = ENodeAvailability.Locked;
                    }
                }
                else
                {
                    Debug.LogWarning("Unable to find static node data for mainframe:" + node.MainframeID + " node:" + node.NodeID);
                    // UnDetermined lets the node be evaluated again, but only when this method
                    // runs again, which after the first pass requires a forced recalculation.
                    node.PlayerAvailability = ENodeAvailability.UnDetermined;
                }                                               
            }
        }
    }
}
