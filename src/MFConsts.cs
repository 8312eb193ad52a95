/*
 * Holds integer constants that identify mainframes and nodes, with zero reserved as the invalid ID
 * in each group.
 */
using UnityEngine;

public class MFConsts 
{
    // constants use to keep externalities
    public const int MAINFRAME_ID_INVALID = 0;
    public const int MF1_ID = 1;
    public const int MF2_ID = 2;
    public const int MF3_ID = 3;
	/// <summary>
	/// The tutorial mainframe takes ID 4, so MF4 and MF5 are numbered 5 and 6 rather than matching
	/// their names.
	/// </summary>
	public const int MFTutorial1_ID = 4;
	public const int MF4_ID = 5;
	public const int MF5_ID = 6;
	
    /// <summary>
    /// Node IDs form their own range, separate from mainframe IDs, and both start counting at 1.
    /// </summary>
    public const int NODE_ID_INVALID = 0;
    public const int Node1ID = 1;
    public const int Node2ID = 2;
    public const int Node3ID = 3;
    public const int Node4ID = 4;
    public const int Node5ID = 5;
    public const int Node6ID = 6;
    public const int Node7ID = 7;
    public const int Node8ID = 8;
    public const int Node9ID = 9;
    public const int Node10ID = 10;
    public const int Node11ID = 11;
    public const int Node12ID = 12;
    public const int Node13ID = 13;
	

    public const string MFTutorial1_N1_Name = "Tutorial-1";
    public const string MFTutorial1_N2_Name = "Tutorial-1";
}
