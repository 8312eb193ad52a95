/*
 * Builds, once per run, an in-memory table of mainframes and their nodes, and answers lookups on
 * it by mainframe ID and node ID. The Data property lazily creates the single instance. Its
 * constructor runs InitTable, which fills the Mainframes list with four mainframes (IDs 4, 1, 2
 * and 3, in that list order), each holding node records. Unlock conditions chain the nodes: inside
 * a mainframe most nodes need the previous one completed, and each later mainframe's first node
 * needs a node of the mainframe before it. GetMainframeStaticData, GetMainframeNodeStaticData and
 * IsValidMainframeNodeCombination build on each other, each a linear Find over these lists, and no
 * method here changes the table after initialisation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Single shared table; the private constructor means the only instance comes through Data.
/// </summary>
public class MainframesStaticDataTable {
	/// <summary>
	/// Field initializers run before this body, so Mainframes already exists when InitTable adds to
	/// it, even though that field is declared further down.
	/// </summary>
	private MainframesStaticDataTable() { InitTable(); }
	/// <summary>
	/// Set at the end of InitTable so later calls add nothing; without it the second call from Data
	/// would append a second copy of every mainframe.
	/// </summary>
	protected bool MainframesInited = false;
	/// <summary>
	/// Stays null until Data is first read.
	/// </summary>
	static MainframesStaticDataTable _StaticInstance = null;
	public static MainframesStaticDataTable Data {
		get {
			// The table is built on first access to Data, not when the type loads.
			if (_StaticInstance == null)
			{
				_StaticInstance = new MainframesStaticDataTable();
				// The constructor has already run InitTable, so this call returns at once because
				// MainframesInited is true.
				_StaticInstance.InitTable();
			}
			return _StaticInstance;
		}
	}
	
	/// <summary>
	/// Fills Mainframes with every mainframe and node record. Node IDs start at 1 inside each
	/// mainframe, and unlock conditions refer to nodes as (mainframe ID, node ID). Renumbering a
	/// node therefore means updating every condition that names it, including conditions in other
	/// mainframes.
	/// </summary>
	protected void InitTable() {
		
		if (!MainframesInited) {
			// Mainframe 4 holds the two tutorial nodes and has no unlock conditions of its own.
			// Its node 1 also has an empty condition list, which makes it the start of the whole
			// chain. The arguments 0.5f -1.5f and 0.5f +0.5f evaluate to -1.0 and 1.0.
			MainframeStaticData dataTableStation = new MainframeStaticData(4, new UnlockCondition[]{});
			// Added before its nodes are built; the list stores the reference, so nodes added
			// afterwards still show up in lookups.
			Mainframes.Add(dataTableStation);
			
			//Tutorial 1
			int dataTableStationNodeID = 1;
			(dataTableStation.MyNodes).Add(new MainframeNodeStaticData(dataTableStation.MainframeID, dataTableStationNodeID, 
				EMainframeNodeType.Tutorial, 0.5f -1.5f, 0.5f +0.5f, 
				0, 0, 
				0, 0, 
				50, 5, 0, 
				50, 5, 0,
				50, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.0750f), new List<UnlockCondition>{}
			));	
			
			//Tutorial 2 
			dataTableStationNodeID = 2;
			(dataTableStation.MyNodes).Add(new MainframeNodeStaticData(dataTableStation.MainframeID, dataTableStationNodeID, 
				EMainframeNodeType.Tutorial, 0.5f -1.5f, 0.5f +0.5f, 
				0, 0, 
				0, 0, 
				50, 5, 0, 
				50, 5, 0,
				50, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.0750f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableStation.MainframeID, 1)					
				} 
			));	
			
			// Mainframe 1 follows the tutorial: its node 1 unlocks from tutorial node 2 of
			// mainframe 4.
			MainframeStaticData dataTableFirewall = new MainframeStaticData(1, new UnlockCondition[]{});
			Mainframes.Add(dataTableFirewall);
			
			// The ID variable is reused for every node, so it must be reassigned before each Add.
			// Otherwise two nodes would share an ID and Find would only ever return the first of
			// them.
			dataTableStationNodeID = 1;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 0.5f -1.5f, 0.5f +0.5f, 
				25, 25, 
				10, 10, 
				50, 5, 2, 
				50, 5, 2,
				50, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableStation.MainframeID, 2)
				}	
			));
			
			// Nodes 2 to 5 form a straight chain, each needing the node before it. Their numbers
			// rise in fixed steps: 35, 45, 55, 65 in one pair and 70, 90, 110, 130 in the triples.
			dataTableStationNodeID = 2;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 0.00f, 1.00f, 
				35, 35, 
				10, 10, 
				70, 5, 3, 
				70, 5, 3,
				70, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 1)
				}
			));

			dataTableStationNodeID = 3;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 0.00f, 1.00f, 
				45, 45, 
				10, 10, 
				90, 5, 3, 
				90, 5, 3,
				90, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 2)
				} 	
			));
			
			dataTableStationNodeID = 4;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 0.00f, 1.00f, 
				55, 55, 
				10, 10, 
				110, 5, 4, 
				110, 5, 4,
				110, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 3)
				} 	
			));	
			
			dataTableStationNodeID = 5;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 0.00f, 1.00f, 
				65, 65, 
				10, 10, 
				130, 5, 5, 
				130, 5, 5,
				130, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 4)
				}	
			));	

			// Reward node: it needs node 5 and also this mainframe's reward path unlocked, so
			// completing node 5 alone is not enough.
			dataTableStationNodeID = 6;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Reward, 0.00f, 1.00f, 
				75, 75, 
				10, 10, 
				150, 5, 6, 
				150, 5, 6,
				150, null, new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 5),
					new UnlockCondition_RewardPathUnlocked(dataTableFirewall.MainframeID)
				}
			));	

			// The Boss node also branches from node 5, so it does not depend on Reward node 6. It
			// is the first node in this mainframe built with alert settings instead of null.
			dataTableStationNodeID = 7;
			(dataTableFirewall.MyNodes).Add(new MainframeNodeStaticData(dataTableFirewall.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Boss, 25f, 1f, 
				85, 85, 
				10, 10, 
				170, 5, 7, 
				170, 5, 7, 
				170,
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_ShapeDropStorm_Level1(),new StatusEffect_ShapeDropStorm_Level1()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 5)
				}
			));

			// Mainframe 2 is filled before it is added further down. Inserting it after mainframes
			// 4 and 1 makes it third in list order.
			MainframeStaticData dataTable_IncreaseDropQueueSize = new MainframeStaticData(2, new UnlockCondition[]{});
			
			// This entry node needs Boss node 7 of mainframe 1, which links mainframe 2 after
			// mainframe 1.
			dataTableStationNodeID = 1;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				150, 150, 
				10, 10, 
				300, 5, 12,// 12max
				300, 5, 12, 
				300, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropQueueLocked_Level1(),new StatusEffect_DropQueueLocked_Level1()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTableFirewall.MainframeID, 7)
				}
			));
			
			dataTableStationNodeID = 2;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				170, 170, 
				10, 10, 
				340, 5, 14,// 14max
				340, 5, 14, 
				340, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropQueueLocked_Level1(),new StatusEffect_DropQueueLocked_Level1()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 1)
				}
			));
		
			// Reward node 3 and Access node 4 both hang off node 2, so the main chain goes on
			// without the reward being completed.
			dataTableStationNodeID = 3;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Reward, 25f, 1f, 
				190, 190, 
				10, 10, 
				380, 5, 15,// 15max
				380, 5, 15, 
				380, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level1(),new StatusEffect_DropTimerMaxReduced_Level1()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 2),
					new UnlockCondition_RewardPathUnlocked(dataTable_IncreaseDropQueueSize.MainframeID)
				}
			));
			
			// Node 4 continues from node 2, past Reward node 3. The chain then resumes with 5
			// needing 4, 6 needing 5 and 7 needing 6.
			dataTableStationNodeID = 4;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				210, 210, 
				10, 10, 
				420, 5, 17,// 17max
				420, 5, 17, 
				420, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level1(),new StatusEffect_DropTimerMaxReduced_Level1()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 2)
				}
			));

			dataTableStationNodeID = 5;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				230, 230, 
				10, 10, 
				460, 5, 18,// 18max
				460, 5, 18, 
				460, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_ShapeDropStorm_Level2(),new StatusEffect_ShapeDropStorm_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 4)
				}
			));
			
			dataTableStationNodeID = 6;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				250, 250, 
				10, 10, 
				500, 5, 20,// 20max
				500, 5, 20, 
				500, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_ShapeDropStorm_Level2(),new StatusEffect_ShapeDropStorm_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 5)
				}
			));
			
			dataTableStationNodeID = 7;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				270, 270, 
				10, 10, 
				540, 5, 22,// 22max
				540, 5, 22, 
				540, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropQueueLocked_Level2(),new StatusEffect_DropQueueLocked_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 6)
				}
			));

			// Reward node 8 needs node 7 plus a reward-path condition built with 3.
			dataTableStationNodeID = 8;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Reward, 25f, 1f, 
				290, 290, 
				10, 10, 
				580, 5, 24,// 24max
				580, 5, 24, 
				580, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropQueueLocked_Level2(),new StatusEffect_DropQueueLocked_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 7), 
					new UnlockCondition_RewardPathUnlocked(3)
				}
			));
				
			// The Boss shares node 7 as its prerequisite with Reward node 8 but has no reward-path
			// condition, so the reward is an optional side branch.
			dataTableStationNodeID = 9;
			(dataTable_IncreaseDropQueueSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_IncreaseDropQueueSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Boss, 25f, 1f, 
				310, 310, 
				10, 10, 
				620, 5, 25,// 25max
				620, 5, 25, 
				620, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.1f),
				new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 7)
				}
			));
			
			// Mainframe 2 enters the list only here, after all nine of its nodes exist.
			Mainframes.Add(dataTable_IncreaseDropQueueSize);
			
			// The entry node of mainframe 3 needs Boss node 9 of mainframe 2. Nodes 1 to 9 here
			// share one set of numbers and differ only in type and unlock conditions; the first
			// triple uses 320 while the second uses 800.
			MainframeStaticData dataTable_ReduceDropTimeMaxSize = new MainframeStaticData(3, new UnlockCondition[]{});
			
			dataTableStationNodeID = 1;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_IncreaseDropQueueSize.MainframeID, 9)
				}
			));
			
			dataTableStationNodeID = 2;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 1)
				}
			));
			
			dataTableStationNodeID = 3;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 2)
				}
			));

			// Reward node 4 and Access node 5 both branch from node 3, so the chain can go on past
			// the reward.
			dataTableStationNodeID = 4;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Reward, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 3),
					new UnlockCondition_RewardPathUnlocked(4)
				}
			));
			
			dataTableStationNodeID = 5;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 3)
				}
			));
			
			dataTableStationNodeID = 6;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 5)
				}
			));

			dataTableStationNodeID = 7;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 6)
				}
			));

			dataTableStationNodeID = 8;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Access, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 7)
				}
			));
				
			// Reward node 9 and Boss node 10 both need node 8. Only the reward also needs a
			// reward-path condition, here built with 5.
			dataTableStationNodeID = 9;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Reward, 25f, 1f, 
				400, 400, 
				10, 10, 
				320, 5, 33,// 33max
				800, 5, 33, 
				800, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 8),
					new UnlockCondition_RewardPathUnlocked(5)
				}
			));
				
			// Repeats the numbers of mainframe 2's Boss node 9, apart from the 0.12f win-condition
			// amount.
			dataTableStationNodeID = 10;
			(dataTable_ReduceDropTimeMaxSize.MyNodes).Add(new MainframeNodeStaticData(dataTable_ReduceDropTimeMaxSize.MainframeID,dataTableStationNodeID, 
				EMainframeNodeType.Boss, 25f, 1f, 
				310, 310, 
				10, 10, 
				620, 5, 25,
				620, 5, 25, 
				620, 
				AlertManagerSettings.AlertSettingsFactory(120, 60,new StatusEffect_DropTimerMaxReduced_Level2(),new StatusEffect_DropTimerMaxReduced_Level2()), new GameWinConditionExposedCore_NonContinuous_PercentageAmount(0.12f), new List<UnlockCondition>{
					new UnlockCondition_NodeCompleted(dataTable_ReduceDropTimeMaxSize.MainframeID, 8)
				}
			));
			
			// Last mainframe in list order; the flag set next makes any later InitTable call skip
			// the whole block.
			Mainframes.Add(dataTable_ReduceDropTimeMaxSize);
			MainframesInited = true;
		} 
	}
	/// <summary>
	/// Holds every mainframe in insertion order (IDs 4, 1, 2, 3). Lookups scan it linearly, so the
	/// order only matters if two entries share an ID: the first match wins.
	/// </summary>
	protected List<MainframeStaticData> Mainframes = new List<MainframeStaticData>();
	
	/// <summary>
	/// Returns true with the first mainframe whose ID matches. When none matches, Find yields null,
	/// so the method returns false with mainframeData null; for example ID 0 or 5 gives false.
	/// </summary>
	public bool GetMainframeStaticData(int mainframeID, out MainframeStaticData mainframeData){
		mainframeData = Mainframes.Find( mf => mf.MainframeID == mainframeID );
		return (mainframeData != null);
	}
	
	/// <summary>
	/// Two-step lookup: find the mainframe, then the first node in its MyNodes with the given ID.
	/// Node IDs are only unique within a mainframe, so (2, 1) and (3, 1) are different nodes.
	/// Returns false with a null node when either step misses.
	/// </summary>
	public bool GetMainframeNodeStaticData(int mainframeID, int nodeID, out MainframeNodeStaticData mainframeNodeData){
		bool isFound = false;
		// Out parameters must be assigned on every path, including when the mainframe is not found
		// and the inner Find never runs.
		mainframeNodeData = null;
		MainframeStaticData mainframeData = null;
		if(GetMainframeStaticData(mainframeID, out mainframeData)){
			mainframeNodeData = mainframeData.MyNodes.Find( node => node.NodeID == nodeID );
			isFound = (mainframeNodeData != null);
		}
		return isFound;
	}
	
	/// <summary>
	/// Existence check only: true when GetMainframeNodeStaticData finds the pair, and the found
	/// record is discarded. For example (1, 7) gives true and (1, 8) false, since mainframe 1 has
	/// nodes 1 to 7.
	/// </summary>
	public bool IsValidMainframeNodeCombination(int mainframeID, int nodeID){
		bool outputBool = false;
		MainframeNodeStaticData tempData;
		if(GetMainframeNodeStaticData(mainframeID, nodeID, out tempData))
			outputBool = true;
			
		return outputBool;
	}
	
	/// <summary>
	/// Returns the Mainframes list itself typed as IEnumerable, not a copy, so enumeration follows
	/// list order 4, 1, 2, 3 rather than ID order.
	/// </summary>
	public IEnumerable<MainframeStaticData> GetMainframesIterator(){
		return Mainframes;
	}
}
