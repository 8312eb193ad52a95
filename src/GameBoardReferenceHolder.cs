/*
 * Maps a tutorial or numbered mainframe ID plus a node number to a BoardSavedData asset in two
 * parallel ways. GetBoardToLoadForMainframeAndNodeResource builds a path under "Boards/Production"
 * and loads it through LoadBoardFromResourceString. GetBoardToLoadForMainframeAndNode instead
 * returns one of the board fields held on this component. Both use the same table: the tutorial ID
 * takes nodes 1–2, MF1_ID nodes 1–7, MF2_ID nodes 1–9 and MF3_ID nodes 1–10, and anything else is
 * logged as an error. Both return false with a null board on any failure, so callers must test the
 * return value before using the out parameter.
 */
using UnityEngine;

/// <summary>
/// The board fields below are public, so Unity serializes them and they can be set on the
/// GameObject this component sits on.
/// </summary>
public class GameBoardReferenceHolder : CoreMonoBehaviour 
{
    /// <summary>
    /// Returned for the tutorial mainframe ID with node 1 and node 2. A null here makes the field
    /// lookup log an error and return false.
    /// </summary>
    public BoardSavedData Tutorial1;
    public BoardSavedData Tutorial2;

    /// <summary>
    /// Boards for MF1_ID, indexed by node 1–7. The NodeX_Y field names line up with the "NodeX-Y"
    /// resource names the path lookup loads. The MF2_ID group below covers nodes 1–9 and the MF3_ID
    /// group nodes 1–10.
    /// </summary>
    public BoardSavedData Node1_1;
    public BoardSavedData Node1_2;
    public BoardSavedData Node1_3;
    public BoardSavedData Node1_4;
    public BoardSavedData Node1_5;
    public BoardSavedData Node1_6;
    public BoardSavedData Node1_7;

    public BoardSavedData Node2_1;
    public BoardSavedData Node2_2;
    public BoardSavedData Node2_3;
    public BoardSavedData Node2_4;
    public BoardSavedData Node2_5;
    public BoardSavedData Node2_6;
    public BoardSavedData Node2_7;
    public BoardSavedData Node2_8;
    public BoardSavedData Node2_9;

    public BoardSavedData Node3_1;
    public BoardSavedData Node3_2;
    public BoardSavedData Node3_3;
    public BoardSavedData Node3_4;
    public BoardSavedData Node3_5;
    public BoardSavedData Node3_6;
    public BoardSavedData Node3_7;
    public BoardSavedData Node3_8;
    public BoardSavedData Node3_9;
    public BoardSavedData Node3_10;

    /// <summary>
    /// Writes one log line per EGameBoardReferenceID value, each prefixed with "a ". It reads no
    /// instance state, so it can be static.
    /// </summary>
    public static void iterateoverenum()
    {
        foreach (EGameBoardReferenceID ExampleEnumValue in System.Enum.GetValues(typeof(EGameBoardReferenceID)))
        {
            Debug.Log("a " + ExampleEnumValue);
        }
    }

    /// <summary>
    /// Loads one BoardSavedData from a path relative to a Resources folder, given without file
    /// extension as Resources.Load expects. It returns true and sets board only when an asset of
    /// that type is found. A null or empty path, or a missing asset, logs a warning and returns
    /// false with board null.
    /// </summary>
    private bool LoadBoardFromResourceString(string resourcePath, out BoardSavedData board)
    {
        bool outcome = false;
        board = null;
        if (!string.IsNullOrEmpty(resourcePath))
        {
            // Passing the type makes Resources.Load look only for a BoardSavedData at that path.
            // The as-cast yields null rather than throwing.
            BoardSavedData loadedAsset = Resources.Load(resourcePath, typeof(BoardSavedData)) as BoardSavedData;
            if (loadedAsset != null)
            {
                board = loadedAsset;
                outcome = true;
            }
            else
            {
                Debug.LogWarning("Failed to load Board Saved Data for path:"+resourcePath);
            }
        }
        else
        {
            Debug.LogWarning("Empty or null string given to LoadBoardFromResourceString");
        }

        return outcome;
    }

    /// <summary>
    /// Return true on success in finding a board to load,
    /// false on finding an error condition or not being configured with a board to load.
    /// In a false situation boardToLoad will return null
    /// </summary>
    /// <returns></returns>
    public bool GetBoardToLoadForMainframeAndNodeResource(int mainframeID, int nodeID, out BoardSavedData boardToLoad)
    {
        // Starts as true and only turns false on an unknown mainframe or node. A known pair whose
        // load fails is caught by the null check near the end instead.
        bool outcome = true;
        boardToLoad = null;
        // Stays null for unknown IDs. It is still passed to the loader below, which then logs its
        // empty-path warning as a second message.
        string path = null;

        // Each branch only picks a path, and the single load happens after the chain. Example:
        // MF2_ID with node 4 selects "Boards/Production/Node2-4".
        if (mainframeID == MFConsts.MFTutorial1_ID) 
        {
            switch (nodeID) 
            {
                case 1:
                                path = "Boards/Production/Tutorial-1";
                                break;

                case 2:
                                path = "Boards/Production/Tutorial-2";
                                break;

                default:
                                Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                                outcome = false;
                                break;
            }
        } 
        else if (mainframeID == MFConsts.MF1_ID) 
        {
            switch (nodeID) 
            {
                case 1: path = "Boards/Production/Node1-1"; break;
                case 2: path = "Boards/Production/Node1-2"; break;
                case 3: path = "Boards/Production/Node1-3"; break;
                case 4: path = "Boards/Production/Node1-4"; break;
                case 5: path = "Boards/Production/Node1-5"; break;
                case 6: path = "Boards/Production/Node1-6"; break;
                case 7: path = "Boards/Production/Node1-7"; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        } 
        else if (mainframeID == MFConsts.MF2_ID) 
        {
            switch (nodeID) 
            {
                case 1: path = "Boards/Production/Node2-1"; break;
                case 2: path = "Boards/Production/Node2-2"; break;
                case 3: path = "Boards/Production/Node2-3"; break;
                case 4: path = "Boards/Production/Node2-4"; break;
                case 5: path = "Boards/Production/Node2-5"; break;
                case 6: path = "Boards/Production/Node2-6"; break;
                case 7: path = "Boards/Production/Node2-7"; break;
                case 8: path = "Boards/Production/Node2-8"; break;
                case 9: path = "Boards/Production/Node2-9"; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        } 
        else if (mainframeID == MFConsts.MF3_ID) 
        {
            switch (nodeID) 
            {
                case 1: path = "Boards/Production/Node3-1"; break;
                case 2: path = "Boards/Production/Node3-2"; break;
                case 3: path = "Boards/Production/Node3-3"; break;
                case 4: path = "Boards/Production/Node3-4"; break;
                case 5: path = "Boards/Production/Node3-5"; break;
                case 6: path = "Boards/Production/Node3-6"; break;
                case 7: path = "Boards/Production/Node3-7"; break;
                case 8: path = "Boards/Production/Node3-8"; break;
                case 9: path = "Boards/Production/Node3-9"; break;
                case 10: path = "Boards/Production/Node3-10"; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        } 
        else 
        {
            Debug.LogError("Unknown mainframe " + mainframeID + " node was uncheck " + nodeID);
            outcome = false;
            boardToLoad = null;
        }

        // Example: for MF1_ID node 8, the default case has logged an error and left path null.
        // This call warns and returns false, outcome stays false, and the later check does not
        // fire.
        BoardSavedData resultBoard = null;
        if (LoadBoardFromResourceString(path, out resultBoard))
        {
            boardToLoad = resultBoard;
            // A successful load sets the result to true. A null path always fails in the loader,
            // so this cannot override an unknown-ID error.
            outcome = true;
        }
       
        // Reached with outcome still true only when the IDs were known but no asset loaded, for
        // example a tutorial node 2 whose resource is absent. The loader has already warned and
        // boardToLoad is null, so this turns the case into an error and a false result.
        if (boardToLoad == null && outcome)
        {
            //found no error, but didn't get an actual board to load
            Debug.LogError("Board expected to have been found, but board to load not specified for mainframe:" + mainframeID + " node:" + nodeID);
            outcome = false;
        }

        return outcome;
    }

    /// <summary>
    /// Return true on success in finding a board to load,
    /// false on finding an error condition or not being configured with a board to load.
    /// In a false situation boardToLoad will return null
    /// </summary>
    /// <returns></returns>
    public bool GetBoardToLoadForMainframeAndNode(int mainframeID, int nodeID, out BoardSavedData boardToLoad)
    {
        // Same contract as the resource variant, but it reads boards already referenced by this
        // component. No Resources path or loader is involved.
        bool outcome = true;
        boardToLoad = null;

        // The branches mirror the path table above one to one. Adding a node means a new case and
        // field here and a matching path case in the resource method.
        if (mainframeID == MFConsts.MFTutorial1_ID)
        {
            switch (nodeID)
            {
                case 1:
                    boardToLoad = Tutorial1;
                    break;

                case 2:
                    boardToLoad = Tutorial2;
                    break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }
        }
        else if (mainframeID == MFConsts.MF1_ID)
        {
            switch (nodeID)
            {
                case 1: boardToLoad = Node1_1; break;
                case 2: boardToLoad = Node1_2; break;
                case 3: boardToLoad = Node1_3; break;
                case 4: boardToLoad = Node1_4; break;
                case 5: boardToLoad = Node1_5; break;
                case 6: boardToLoad = Node1_6; break;
                case 7: boardToLoad = Node1_7; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        }
        else if (mainframeID == MFConsts.MF2_ID)
        {
            switch (nodeID)
            {
                case 1: boardToLoad = Node2_1; break;
                case 2: boardToLoad = Node2_2; break;
                case 3: boardToLoad = Node2_3; break;
                case 4: boardToLoad = Node2_4; break;
                case 5: boardToLoad = Node2_5; break;
                case 6: boardToLoad = Node2_6; break;
                case 7: boardToLoad = Node2_7; break;
                case 8: boardToLoad = Node2_8; break;
                case 9: boardToLoad = Node2_9; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        }
        else if (mainframeID == MFConsts.MF3_ID)
        {
            switch (nodeID)
            {
                case 1: boardToLoad = Node3_1; break;
                case 2: boardToLoad = Node3_2; break;
                case 3: boardToLoad = Node3_3; break;
                case 4: boardToLoad = Node3_4; break;
                case 5: boardToLoad = Node3_5; break;
                case 6: boardToLoad = Node3_6; break;
                case 7: boardToLoad = Node3_7; break;
                case 8: boardToLoad = Node3_8; break;
                case 9: boardToLoad = Node3_9; break;
                case 10: boardToLoad = Node3_10; break;

                default:
                    Debug.LogError("Unknown node " + nodeID + " for mainframe " + mainframeID);
                    outcome = false;
                    boardToLoad = null;
                    break;
            }

        }
        else
        {
            Debug.LogError("Unknown mainframe " + mainframeID + " node was uncheck " + nodeID);
            outcome = false;
            boardToLoad = null;
        }

        // A known case whose field was left empty still reports false here. Example: MF3_ID node
        // 10 with Node3_10 unset logs this error and returns false with a null board.
        if (boardToLoad == null && outcome)
        {
            //found no error, but didn't get an actual board to load
            Debug.LogError("Board expected to have been found, but board to load not specified for mainframe:" + mainframeID + " node:" + nodeID);
            outcome = false;
        }

        return outcome;
    }
}
