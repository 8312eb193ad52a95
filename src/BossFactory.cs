/*
 * Spawns a boss model under a placement anchor and hands its legacy Animation component to a board
 * animation controller. There are two entry paths. LoadBossForMainframeNodeConfigData takes the
 * boss type straight from node data and goes through CreateEnemyCharacterForType.
 * LoadBossForMainframeNodeID maps the node's mainframe ID to a level from 1 to 3 and goes through
 * LoadBossLevel. Both spawn methods then run the same steps: look up the prefab in
 * BossRefHolderPrefab, instantiate it at LocationToPlace's pose, parent it there, optionally copy
 * this object's layer down its hierarchy, then link animations, logging rather than throwing when
 * a piece is missing.
 */
using UnityEngine;

public class BossFactory : CoreMonoBehaviour
{
    /// <summary>
    /// Holder queried for the prefab of each boss type; both spawn methods stop with an error log
    /// when this is unset.
    /// </summary>
    public BossPrefabReferenceHolder BossRefHolderPrefab;
    /// <summary>
    /// Anchor whose position and rotation the spawned boss takes, and which becomes its parent.
    /// </summary>
    public GameObject LocationToPlace;
    /// <summary>
    /// Optional; when set, it receives the spawned boss's Animation component.
    /// </summary>
    public BoardEventAnimationController AnimationControllerToLink;
    /// <summary>
    /// When true, the spawned boss and all of its children are moved to this factory object's
    /// layer.
    /// </summary>
    public bool InheritFactoryLayer = true;

    protected override void Awake()
    {
        base.Awake();
        // These checks only log; the spawn methods check BossRefHolderPrefab again themselves.
        if (BossRefHolderPrefab == null)
        {
            Debug.LogError("BossRefHolderPrefab must be set");
        }
        if (LocationToPlace == null)
        {
            Debug.LogError("LocationToPlace must be set");
        }
    }

    public void LoadBossForMainframeNodeConfigData(NodeDataContainer nodeConfigData)
    {
        // A null container is treated as editor use: it only logs a warning and spawns nothing.
        if (nodeConfigData != null)
        {
            CreateEnemyCharacterForType(nodeConfigData.EnemyCharacterTypeToShow);
        }
        else
        {
            Debug.LogWarning("No node config data specified, assuming this is editor mode");
        }
    }

    public void CreateEnemyCharacterForType(EBossType enemyCharType)
    {
        if (BossRefHolderPrefab != null)
        {
            GameObject prefabRefToInstance = null;
            // EBossType.None means this node has no boss, so the method returns before any lookup
            // or instantiation.
            if (enemyCharType != EBossType.None)
            {
                // The result arrives through the out parameter; if it comes back null, the check
                // below logs a warning instead of spawning.
                BossRefHolderPrefab.GetBossPrefabForBossType(enemyCharType, out prefabRefToInstance, true);
            }
            else
            {
                Debug.Log("No enemy character type specified");
                return;
            }
            if (prefabRefToInstance != null)
            {
                GameObject bossInstance = Object.Instantiate(prefabRefToInstance, LocationToPlace.transform.position, LocationToPlace.transform.rotation) as GameObject;
                // Setting the parent after instantiation keeps the world pose just given, and the
                // boss then follows the anchor.
                bossInstance.transform.parent = LocationToPlace.transform;
                if (InheritFactoryLayer)
                {
                    bossInstance.SetLayerRecursively(gameObject.layer);
                }

                Debug.Log("<<<<<< boss spawned:" + bossInstance.name);

                if (AnimationControllerToLink != null)
                {
                    // A boss without an Animation component is still spawned; it is only left
                    // unlinked.
                    if (bossInstance.animation != null)
                    {
                        AnimationControllerToLink.SetAnimComponent(bossInstance.animation);
                        Debug.Log("<<<<<<< boss animations linked to anim controller");
                    }
                    else
                    {
                        Debug.LogWarning("Boss model doesn't have an animation component:" + bossInstance.name);
                    }
                }
                else
                {
                    Debug.LogWarning("No Animation Controller to link for boss");
                }
            }
            else
            {
                Debug.LogWarning("failed to get boss to spawn for enemy type:" + enemyCharType);
            }
        }
        else
        {
            Debug.LogError("No BossRefHolderPrefab linked in");
        }
    }

    public void LoadBossForMainframeNodeID(NodeDataContainer nodeConfigData)
    {
        int bossLeveToLoad = 0;
        // Anything other than a boss node leaves the level at 0, which LoadBossLevel's default
        // case reports as having no boss model.
        if (nodeConfigData != null
            && nodeConfigData.NodeType == EMainframeNodeType.Boss)
        {
            int mainframeID = nodeConfigData.MainframeAsIntID;
            int nodeID = nodeConfigData.NodeAsIntID;

            // first boss is mainframe ID 1, node ID 19
            // second boss is mainframe ID 2 node 19
            // 3rd boss is mainframe ID3 node 13, and mainframe ID3 node 19
            switch(mainframeID)
            {
                // Only the mainframe decides the level, and the node ID is read just for the
                // warning, so both boss nodes of mainframe 3 (nodes 13 and 19) get level 3.
                case MFConsts.MF1_ID:
                    bossLeveToLoad = 1;
                    break;
                case MFConsts.MF2_ID:
                    bossLeveToLoad = 2;
                    break;
                case MFConsts.MF3_ID:
                    bossLeveToLoad = 3;
                    break;
                default:
                    Debug.LogWarning("Unrecognized mainframeID:" + mainframeID + " nodeID:" + nodeID + " for determining which boss to spawn");
                    break;
            }
        }
        // Runs even when no level was found, so a null config or a non-boss node produces the
        // level 0 warning followed by the failed-spawn warning.
        LoadBossLevel(bossLeveToLoad);
    }

    public void LoadBossLevel(int bossLevel)
    {
        if (BossRefHolderPrefab != null)
        {
            GameObject resultBossPrefabToSpawn = null;

            // Levels 1, 2 and 3 map to Boss1, Boss2 and Boss3; any other value, including 0,
            // leaves the prefab null.
            switch (bossLevel)
            {
                case 1:
                    BossRefHolderPrefab.GetBossPrefabForBossType(EBossType.Boss1, out resultBossPrefabToSpawn, true);
                    break;
                case 2:
                    BossRefHolderPrefab.GetBossPrefabForBossType(EBossType.Boss2, out resultBossPrefabToSpawn, true);
                    break;
                case 3:
                    BossRefHolderPrefab.GetBossPrefabForBossType(EBossType.Boss3,out resultBossPrefabToSpawn, true);
                    break;
                default:
                    Debug.LogWarning("No boss model for boss level:" + bossLevel);
                    break;
            }

            if (resultBossPrefabToSpawn != null)
            {
                // From here the steps match CreateEnemyCharacterForType: the same placement,
                // parenting, layer copy and animation link.
                GameObject bossInstance = Object.Instantiate(resultBossPrefabToSpawn, LocationToPlace.transform.position, LocationToPlace.transform.rotation) as GameObject;
                bossInstance.transform.parent = LocationToPlace.transform;
                if (InheritFactoryLayer)
                {
                    bossInstance.SetLayerRecursively(gameObject.layer);
                }

                Debug.Log("<<<<<< boss spawned:" + bossInstance.name);


                if (AnimationControllerToLink != null)
                {
                    if (bossInstance.animation != null)
                    {
                        AnimationControllerToLink.SetAnimComponent(bossInstance.animation);
                        Debug.Log("<<<<<<< boss animations linked to anim controller");
                    }
                    else
                    {
                        Debug.LogWarning("Boss model doesn't have an animation component:" + bossInstance.name);
                    }
                }
                else
                {
                    Debug.LogWarning("No Animation Controller to link for boss");
                }
            }
            else
            {
                Debug.LogWarning("failed to get boss to spawn");
            }
        }
        else
        {
            Debug.LogError("No BossRefHolderPrefab linked in");
        }
    }

}
