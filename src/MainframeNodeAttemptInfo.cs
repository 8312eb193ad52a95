/*
 * Keeps one persistent component, found by a fixed GameObject name, that carries a node attempt's
 * setup data into the scene that plays it and carries the attempt's results back out.
 * SetupForNodeAttempt looks up the node's static data and its editable data. Only when both are
 * found does it wipe the previous attempt, store the new inputs and mark the instance initialized.
 * ReportNodeAttemptResults fills the result block, and the getters hand data back only while the
 * instance is initialized. Every static helper finds or builds the GameObject on each call,
 * because no static reference is cached.
 */
using UnityEngine;
using System.Collections.Generic; //only needed for List

///
/// This is a singleton that carries data about the node attempt currently active
/// so that when a "attempt map board node" request is made after this has been populated
/// the data on this component can be used to setup the node
/// and when the attempt is finished the results of the attempt are accessible

public class MainframeNodeAttemptInfo : CoreMonoBehaviour
{
	/// <summary>
	/// GameObject.Find looks the singleton up by this name, so this component on an object with any
	/// other name is not seen, and a new object gets built instead.
	/// </summary>
	public const string SingletonGameObjectName = "zMainFrameNodeAttemptInfoPayloadGO";

	public int MainframeID = 0; //not necessarily the final spot for these values
	public int NodeID = 0;
	/// <summary>
	/// -1 is the reset value, and the static getters also output -1 when the instance is not
	/// initialized.
	/// </summary>
	public int PlayerID = -1;
	public MainframeNodeStaticData NodeStaticData;
	public NodeDataContainer NodeConfigData;
	public BoardSavedData GameBoardForNode;
	/// <summary>
	/// Set only by SaveSetupInfoToInstance and cleared by ResetForNewAttempt; every getter checks
	/// it before exposing data.
	/// </summary>
	protected bool InitializedForAttempt;

    protected MainframeNodeAttemptSetupInfo SetupInfo = new MainframeNodeAttemptSetupInfo();
    /// <summary>
    /// Replaced by a new object on each reset rather than cleared, so references handed out earlier
    /// keep the old values.
    /// </summary>
    protected MainframeNodeAttemptResultInfo ResultInfo = new MainframeNodeAttemptResultInfo();

    [System.Serializable]
    public class MainframeNodeAttemptSetupInfo
    {
        public PlayerSuitTypeSetupInfo PlayerSuit = new PlayerSuitTypeSetupInfo();
    }

    [System.Serializable]
    public class MainframeNodeAttemptResultInfo
    {
        /// <summary>
        /// True only after SetResultInfo runs, and a freshly reset block keeps it false. Readers
        /// use it to tell reported results from none, since GetResultInfo succeeds either way once
        /// the instance is initialized.
        /// </summary>
        public bool Setup;
        public bool PlayedToCompletion;
        public bool NodeBeaten;
        public int Score;
        public int MoneyEarned;
        public int ExperienceEarned;
        public List<RewardAndUnlockTranscript> RewardTranscript;

        public void SetResultInfo(bool playedToCompletion, bool beaten, int score, int money, int experience, List<RewardAndUnlockTranscript> rewardTranscript)
        {
            PlayedToCompletion = playedToCompletion;
            NodeBeaten = beaten;
            Score = score;
            MoneyEarned = money;
            ExperienceEarned = experience;
            RewardTranscript = rewardTranscript;
            Setup = true;
        }
    }


	///
	/// empty out all the data to ensure that a previously attempted node doesn't carry over
	private void ResetForNewAttempt()
	{
		this.MainframeID = 0;
		this.NodeID = 0;
		this.PlayerID = -1;
		this.NodeStaticData = null;
		this.NodeConfigData = null;
		this.GameBoardForNode = null;
		this.InitializedForAttempt = false;
        // Provides a default PlayerSuit, which stays in place when SaveSetupInfoToInstance
        // receives no suit config.
        this.SetupInfo = new MainframeNodeAttemptSetupInfo();
        this.ResultInfo = new MainframeNodeAttemptResultInfo();
	}

    ///
    /// empty out the result data to ensure that a previous attempt's results don't carry over
    private void ResetResultInfo()
    {
        // Leaves the ids, node data and InitializedForAttempt untouched, so the same setup can be
        // played again with clean results.
        this.ResultInfo = new MainframeNodeAttemptResultInfo();
    }


    public bool GetSetupInfo(out MainframeNodeAttemptSetupInfo setupInfo)
    {
        bool bRes = false;

        if (this.InitializedForAttempt)
        {
            // Hands out the stored object itself, so a caller's edits change the setup held here.
            setupInfo = SetupInfo;
            bRes = true;
        }
        else
        {
            setupInfo = null;
        }

        return bRes;
    }

    public bool GetResultInfo(out MainframeNodeAttemptResultInfo resultInfo)
    {
        bool bRes = false;

        resultInfo = null;
        if (this.InitializedForAttempt)
        {
            resultInfo = this.ResultInfo;
            bRes = true;
        }

        return bRes;
    }

	private void SaveSetupInfoToInstance(int mainframeID, 
										 int nodeID, 
										 int playerID,
										 MainframeNodeStaticData nodeData,
										 NodeDataContainer nodeConfigData, 
										 BoardSavedData boardForNode,
										 PlayerSuitTypeSetupInfo playerSuitConfig)
	{
		// This also clears the results, so results reported for the previous node are gone once a
		// new attempt is set up.
		ResetForNewAttempt();

		MainframeID = mainframeID;
		NodeID = nodeID;
		PlayerID = playerID;
		NodeStaticData = nodeData;
		NodeConfigData = nodeConfigData;
		GameBoardForNode = boardForNode;
		this.InitializedForAttempt = true;

        if (playerSuitConfig != null)
        {
            this.SetupInfo.PlayerSuit = playerSuitConfig;
        }
	}


    public void SaveResultInfoToInstance(bool playedToCompletion,
        bool nodeBeaten,
        int nodeScore,
        int moneyEarned,
        int experienceEarned,
        List<RewardAndUnlockTranscript> rewardTranscript)
    {
        // Writes whether or not the instance was initialized, but such results stay unreadable
        // through the getters until a setup happens.
        this.ResultInfo.SetResultInfo(playedToCompletion, 
            nodeBeaten, 
            nodeScore, 
            moneyEarned, 
            experienceEarned, 
            rewardTranscript);
    }


	public bool IsInitializedForAttempt()
	{
		return this.InitializedForAttempt;
	}
	
	
	/// ____STATIC HELPER METHODS_____ ///
	/// Use these methods to get and set info stored on the singleton from outside the runtime
	public static bool SetupForNodeAttempt( int mainframeID, 
											int nodeID, 
											BoardSavedData boardToLoad,
											int playerID,
											PlayerSuitTypeSetupInfo playerSuitConfig)
	{
		bool bRes = false;
		MainframeNodeStaticData nodeStaticData;
		bool bGotNodeStaticData = MainframesStaticDataTable.Data.GetMainframeNodeStaticData(mainframeID, nodeID, out nodeStaticData);
		NodeDataContainer nodeContainer;
		bool bGotNodeDataContainer = HACK_MainframeNodeEditableData.PrefabInstance.GetNodeEditDataForMainframeNodeAsIntID(mainframeID, nodeID, out nodeContainer);
		// Both lookups must succeed. When either one fails, the instance keeps whatever attempt it
		// held before and the caller gets false.
		if (bGotNodeStaticData && bGotNodeDataContainer)
		{
			MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();
			payload.SaveSetupInfoToInstance(mainframeID, nodeID, playerID, nodeStaticData, nodeContainer, boardToLoad, playerSuitConfig);
			bRes = true;
		}
		else
		{
			Debug.LogError("Failed to find node static data for mainframe:" + mainframeID + " nodeID:" + nodeID);
		}
		return bRes;
	}

    public static void ReportNodeAttemptResults(bool playedToCompletion, 
        bool nodeBeaten, 
        int nodeScore, 
        int moneyEarned, 
        int experienceEarned, 
        List<RewardAndUnlockTranscript> rewardTranscript)
    {
        MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();
        payload.SaveResultInfoToInstance(playedToCompletion, nodeBeaten, nodeScore, moneyEarned, experienceEarned, rewardTranscript);
    }

    public static void ResetNodeAttemptResults()
    {
        MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();
        payload.ResetResultInfo();
    }


	public static bool GetMainfameNodePlayerInfo(out int mainframe, out int node, out int player, out MainframeNodeAttemptSetupInfo setupinfo)
	{
		bool bRes = false;
		MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();
		mainframe = 0;
		node = 0;
		player = -1;
		setupinfo = null;

		if (payload != null && 
			payload.InitializedForAttempt)
		{
			mainframe = payload.MainframeID;
			node = payload.NodeID;
			player = payload.PlayerID;
            setupinfo = payload.SetupInfo;
			bRes = true;
		}
		return bRes;
	}


    public static bool GetMainframeNodeAttemptResults(out int mainframe, out int node, out int player, out MainframeNodeAttemptResultInfo resultinfo)
    {
        bool bRes = false;
        MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();
        mainframe = 0;
        node = 0;
        player = -1;
        resultinfo = null;

        if (payload != null &&
            payload.InitializedForAttempt)
        {
            mainframe = payload.MainframeID;
            node = payload.NodeID;
            player = payload.PlayerID;
            resultinfo = payload.ResultInfo;
            bRes = true;
        }
        return bRes;
    }


    public static bool GetMainframeNodeIds(out int mainframe, out int node)
    {
        bool bRes = false;
        MainframeNodeAttemptInfo payload = GetOrSetupAttemptInstance();


        // Unlike the other getters, the out values are assigned inside each branch. When the
        // instance is initialized they hold the stored ids even if the result is false.
        if (payload != null && 
            payload.InitializedForAttempt)
        {
            mainframe = payload.MainframeID;
            node = payload.NodeID;
            // Zero counts as unset here: with mainframe 2 and node 0, both ids are output but the
            // method returns false.
            if (mainframe != 0 && node != 0)
            {
                bRes = true;
            }
        }
        else
        {
            mainframe = 0;
            node = 0;
        }

        return bRes;
    }


    /// <summary>
    /// Uses the same find-or-create path as the static helpers, so just reading this property can
    /// create the GameObject.
    /// </summary>
    public static MainframeNodeAttemptInfo Instance
    {
        get
        {
            return GetOrSetupAttemptInstance();
        }
    }


	/// <summary>
	/// GetComponent runs on every call, and a GameObject found by name that lacks the component
	/// yields null, which the static getters test for.
	/// </summary>
	private static MainframeNodeAttemptInfo GetOrSetupAttemptInstance()
	{
		GameObject go = GetSingletonGameObject();
		if (go == null)
		{
			//there's no existing go let's build one
			go = new GameObject(MainframeNodeAttemptInfo.SingletonGameObjectName, typeof(MainframeNodeAttemptInfo));
			// Keeps the payload alive across scene loads, so setup stored in one scene can still
			// be read in the next.
			Object.DontDestroyOnLoad(go);
		}
		
		MainframeNodeAttemptInfo payloadInstance = go.GetComponent<MainframeNodeAttemptInfo>();
		return payloadInstance;
	}
	
	private static GameObject GetSingletonGameObject()
	{
		GameObject go = GameObject.Find(MainframeNodeAttemptInfo.SingletonGameObjectName);
		return go;
	}
}
