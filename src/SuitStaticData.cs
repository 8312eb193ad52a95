/*
 * Defines fixed per-level suit rules and a table of them, built on first use, that callers query
 * by suit type and level. Each SuitStaticData row is set once in its constructor. A row records
 * the XP needed to reach the next level, the running XP total to reach its own level, whether XP
 * can be gained, and which attachment slots exist. SuitStaticDataTable builds one default-suit row
 * and ten rows each for Juggernaut and Guardian in InitTable. It then answers lookups by type and
 * level, the highest level per type and the default row. Two static methods map a suit type to a
 * localized name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of suit progression; every field is readonly and assigned only by the constructor.
/// </summary>
public class SuitStaticData
{
	//SuitLevel should start at 1
	public readonly ESuitType SuitType;
	public readonly uint SuitLevel;
	/// <summary>
	/// Cumulative XP from level 1 to reach this level; InitTable builds it as the sum of the lower
	/// levels' SuitTypeExpToUnlockNextLevel, e.g. Juggernaut level 4 gets 500 + 1000 + 1500 = 3000.
	/// </summary>
	public readonly uint SuitTypeExpTotalToUnlockLevel;
	/// <summary>
	/// XP needed within this level to reach the next one; the default row and each level 10 row set
	/// it to 1 together with AllowSuitTypeXpGain false.
	/// </summary>
	public readonly uint SuitTypeExpToUnlockNextLevel;
	
	public readonly bool HasHeadAttachmentSlot;
	public readonly bool HasShoulderAttachmentSlot;
	public readonly bool HasChestAttachmentSlot;
	public readonly bool HasProgramAttachmentSlot;

	/// <summary>
	/// Checks only the head, shoulder and chest slots, leaving out HasProgramAttachmentSlot, so a
	/// row with none of those three, such as every level 1 row, reports false.
	/// </summary>
	public bool SupportsAttachments()
	{
		bool result = false;
		
		if ( this.HasHeadAttachmentSlot ||
			this.HasShoulderAttachmentSlot ||
			this.HasChestAttachmentSlot )
		{
			result = true;
		}

		return result;
	}

	public readonly bool AllowSuitTypeXpGain; //usually false for default, some lock gates will disable this until the prereqs are met

	public SuitStaticData( ESuitType suitType, uint suitLevel, uint suitTypeExpTotalToUnlockLevel, uint suitTypeExpToUnlockNextLevel,
							bool allowSuitTypeXPGain, bool hasHeadSlot, bool hasShoulderSlot, bool hasChestSlot )
	{
		this.SuitType = suitType;
		this.SuitLevel = suitLevel;
		this.SuitTypeExpTotalToUnlockLevel = suitTypeExpTotalToUnlockLevel;
		this.SuitTypeExpToUnlockNextLevel = suitTypeExpToUnlockNextLevel;
		this.AllowSuitTypeXpGain = allowSuitTypeXPGain;
		this.HasHeadAttachmentSlot = hasHeadSlot;
		this.HasShoulderAttachmentSlot = hasShoulderSlot;
		this.HasChestAttachmentSlot = hasChestSlot;
		// The program slot is set for every row whatever the arguments, since the constructor
		// takes no parameter for it.
		this.HasProgramAttachmentSlot = true;
	}
	
	/// <summary>
	/// Maps the three known suit types to their short localized names; any other value logs a
	/// warning and returns UNKNOWN: followed by the enum's ToString() text.
	/// </summary>
	public static string GetSuitShortNameForType( ESuitType suitType )
	{
		string returnString = null;
		
		switch( suitType )
		{
			case ESuitType.ST_Default:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameDefaultShort);
				break;

			case ESuitType.ST_Juggernaut:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameJuggernautShort);
				break;

			case ESuitType.ST_Guardian:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameGuardianShort);
				break;

			default:
				Debug.LogWarning("Unrecognized suit type:" + suitType.ToString() );
				returnString = "UNKNOWN:" + suitType.ToString();
				break;
		}

		return returnString;
	} // end GetSuitShortNameForType()
	
	/// <summary>
	/// Same mapping as GetSuitShortNameForType, but with the full-length string IDs.
	/// </summary>
	public static string GetSuitNameForType( ESuitType suitType )
	{
		string returnString = null;
		
		switch( suitType )
		{
			case ESuitType.ST_Default:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameDefault);
				break;

			case ESuitType.ST_Juggernaut:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameJuggernaut);
				break;

			case ESuitType.ST_Guardian:
				returnString = Hack_StringTable.GetGameString(EGameStringTableID.SuitNameGuardian);
				break;

			default:
				Debug.LogWarning("Unrecognized suit type:" + suitType.ToString() );
				returnString = "UNKNOWN:" + suitType.ToString();
				break;
		}

		return returnString;
	} // end GetSuitNameForType()
} // end SuitStaticData class

/// <summary>
/// Singleton holding every row in one flat list; each lookup scans that list from the start, over
/// 21 rows (1 default, 10 Juggernaut, 10 Guardian).
/// </summary>
public class SuitStaticDataTable
{
	/// <summary>
	/// Guards InitTable so the rows are added only once, even though both the constructor and the
	/// Data getter call it.
	/// </summary>
	protected bool SuitsTableInitialized;
	protected List<SuitStaticData> SuitsTable = new List<SuitStaticData>();
	
	protected SuitStaticData DefaultSuitStaticData;

	/// <summary>
	/// Private, so the only instance comes from Data; the constructor already fills the table.
	/// </summary>
	private SuitStaticDataTable()	{
		InitTable();
	}
	
	private static SuitStaticDataTable _StaticInstance		= null;
	public static SuitStaticDataTable Data
			{
				get
				{
					// The instance is built on first access; the extra InitTable call finds
					// SuitsTableInitialized set and returns without adding rows.
					if( _StaticInstance == null )
					{
						_StaticInstance = new SuitStaticDataTable();
						_StaticInstance.InitTable();
					}
					return _StaticInstance;
				}
			}
	
	/// <summary>
	/// Appends rows in the order default, Juggernaut 1 to 10, Guardian 1 to 10, and carries
	/// suitTypeExpTotalToUnlockLevel forward by adding each level's next-level cost after its row
	/// is built.
	/// </summary>
	protected void InitTable()
	{
		//the booleans for slots are Head, Shoulder, Chest

		bool b_none = false;
		
		// b_none and s_h hold false, s_g and s_A hold true; each call names the parameter they
		// feed.
		bool s_h	= false;
		bool s_g	= true;
		
		bool s_A	= true;

		if( !SuitsTableInitialized )
		{
			//*
			//* Default suit
			//*
			ESuitType suitType = ESuitType.ST_Default;
			// The default suit has a single level with XP gain off and no head, shoulder or chest
			// slot, and its next-level cost is passed as 1.
			uint suitTypeExpTotalToUnlockLevel = 0;
			uint suitLevel = 1;
			SuitStaticData ssd = new SuitStaticData ( suitType,
												suitLevel,
												suitTypeExpTotalToUnlockLevel, 
												suitTypeExpToUnlockNextLevel: 1,
												allowSuitTypeXPGain: b_none,
												hasHeadSlot: s_h,
												hasShoulderSlot: s_h,
												hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			// Kept in a field so GetDefaultSuitStaticData returns it without searching the list.
			DefaultSuitStaticData = ssd;

			//*
			//* Juggernaut suit
			//*

			suitType = ESuitType.ST_Juggernaut;
			// Reset to 0 at the start of each suit type so the cumulative totals restart at level
			// 1.
			suitTypeExpTotalToUnlockLevel = 0;
			uint suitTypeExpToUnlockNextLevel = 500;
			suitLevel = 1;
			
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_h,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			// Runs after Add, so each row stores the total for its own level and the next row gets
			// that plus this level's cost: level 2 gets 0 + 500 = 500, level 3 gets 500 + 1000 =
			// 1500.
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 1000;
			suitLevel = 2;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 1500;
			suitLevel = 3;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 2000;
			suitLevel = 4;
			// The shoulder slot is added from level 4; the head slot begins at level 2 and the
			// chest slot follows at level 7, and each stays on through level 10.
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 2500;
			suitLevel = 5;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 3500;
			suitLevel = 6;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 4000;
			suitLevel = 7;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 7000;
			suitLevel = 8;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 10000;
			suitLevel = 9;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			// Level 10 is the last Juggernaut row, with next-level cost 1 and XP gain off; its
			// cumulative total is 500 + 1000 + 1500 + 2000 + 2500 + 3500 + 4000 + 7000 + 10000 =
			// 32000.
			suitTypeExpToUnlockNextLevel = 1;
			suitLevel = 10;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: b_none,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			// Leaves the running total at 32001, which no row reads because the Guardian block
			// resets it to 0.
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;


			//*
			//* Guardian suit
			//*

			suitType = ESuitType.ST_Guardian;
			suitTypeExpTotalToUnlockLevel = 0;
			suitTypeExpToUnlockNextLevel = 500;
			suitLevel = 1;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_h,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 1000;
			suitLevel = 2;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 1500;
			suitLevel = 3;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_h,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 2000;
			suitLevel = 4;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 2500;
			suitLevel = 5;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 3500;
			suitLevel = 6;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_h );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 4000;
			suitLevel = 7;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 7000;
			suitLevel = 8;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 10000;
			suitLevel = 9;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: s_g,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			suitTypeExpToUnlockNextLevel = 1;
			suitLevel = 10;
			ssd = new SuitStaticData ( suitType,
										suitLevel,
										suitTypeExpTotalToUnlockLevel, 
										suitTypeExpToUnlockNextLevel,
										allowSuitTypeXPGain: b_none,
										hasHeadSlot: s_A,
										hasShoulderSlot: s_g,
										hasChestSlot: s_g );
			SuitsTable.Add( ssd );
			suitTypeExpTotalToUnlockLevel += suitTypeExpToUnlockNextLevel;

			// Set only after the last row is added, so the table counts as initialized once every
			// row is in.
			SuitsTableInitialized = true;
		} // end if not table initialized
	} // end InitTable()

	/// <summary>
	/// Returns the backing list itself, not a copy.
	/// </summary>
	public IEnumerable<SuitStaticData> GetAllSuitsIterator()
	{
		return SuitsTable;
	}

	/// <summary>
	/// Appends every matching row to directrefs without clearing it first, and returns true in
	/// every case, even when nothing matched.
	/// </summary>
	public bool GetAllSuitsOfType( ESuitType suitType, List<SuitStaticData> directrefs )
	{
		foreach( SuitStaticData thisData in SuitsTable )
		{
			if( thisData.SuitType == suitType )
			{
				directrefs.Add(thisData);
			}
		}

		return true;
	}

	/// <summary>
	/// Scans for the largest SuitLevel of the given type, starting from
	/// SuitContants.SuitLevelInvalid, so a type with no rows gets that value back; the largest row
	/// for Juggernaut and Guardian is level 10.
	/// </summary>
	public uint GetHighestLevelForSuitType( ESuitType suitType )
	{
		uint returnVal = SuitContants.SuitLevelInvalid;

		foreach( SuitStaticData thisData in SuitsTable )
		{
			if( thisData.SuitType == suitType && thisData.SuitLevel > returnVal )
			{
				returnVal = thisData.SuitLevel;
			}
		}

		return returnVal;
	}

	/// <summary>
	/// List.Find returns the first row matching both type and level, or null, and the bool reports
	/// whether one was found; e.g. ST_Juggernaut at level 3 yields the row costing 1500 to advance.
	/// </summary>
	public bool GetStaticDataForSuitTypeAndLevel(ESuitType suitType, uint suitLevel, out SuitStaticData dataref )
	{
		bool returnVal = false;
	
		dataref = SuitsTable.Find( delegate( SuitStaticData data)
										{ return data.SuitType == suitType && data.SuitLevel == suitLevel; } );

		returnVal = (dataref != null) ? true : false;
		return returnVal;
	}
	
	/// <summary>
	/// Returns the row saved during InitTable, the same object that is also stored in SuitsTable.
	/// </summary>
	public SuitStaticData GetDefaultSuitStaticData()
	{
		return DefaultSuitStaticData;
	}
} // end SuitStaticDataTable
