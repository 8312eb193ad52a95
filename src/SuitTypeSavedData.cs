/*
 * Holds one suit type's saved progress for JSON storage and turns stored ints back into enums. The
 * int and uint fields are written under short JsonName keys. The enum properties are JsonIgnore'd
 * and only read and write those ints. SuitTypeConverter turns an undefined stored int into
 * ST_Default.
 */
using UnityEngine;
using JsonFx.Json;

public class SuitTypeSavedData
{
	[JsonName("sip")]
	public int SerializedInternalSuitType; //intended as storage only, use SuitType to get enum val

	[JsonName("stegt")]
	public uint SuitTypeExpGainedTotal;

	[JsonName("stegcl")]
	public uint SuitTypeExpGainedCurrentLevel;
	
	/// <summary>
	/// Starts at SuitContants.SuitLevelInvalid, so a new record counts as not yet unlocked until a
	/// level is written.
	/// </summary>
	[JsonName("lslu")]
	public uint LastSuitLevelUnlocked = SuitContants.SuitLevelInvalid;

	//Attachments
	[JsonName("ah_id")]
	public int SerializedAttachmentHeadID;
	[JsonName("as_id")]
	public int SerializedAttachmentShoulderID;
	[JsonName("ac_id")]
	public int SerializedAttachmentChestID;
	[JsonName("ap_id")]
	public int SerializedAttachmentProgramID;

	//a default and non-populated list index will naturally result in all values being 0 and so should automatically be invalid/unset
	public SuitTypeSavedData(){}

	//Convience setters and getters for enums

	[JsonIgnore]
	public ESuitType SuitType
	{
		get
		{ return SuitTypeConverter.ConvertIntToSuitType( this.SerializedInternalSuitType ); }

		set
		{ this.SerializedInternalSuitType = (int)value; }
	}

	[JsonIgnore]
	public EInventoryID AttachmentHeadID
	{
		get
		{ return InventoryConverter.ConvertIntToInventoryId( this.SerializedAttachmentHeadID ); }

		set
		{ this.SerializedAttachmentHeadID = (int)value; }
	}

	[JsonIgnore]
	public EInventoryID AttachmentShoulderID
	{
		get
		{ return InventoryConverter.ConvertIntToInventoryId( this.SerializedAttachmentShoulderID ); }

		set
		{ this.SerializedAttachmentShoulderID = (int)value; }
	}

	[JsonIgnore]
	public EInventoryID AttachmentChestID
	{
		get
		{ return InventoryConverter.ConvertIntToInventoryId( this.SerializedAttachmentChestID ); }

		set
		{ this.SerializedAttachmentChestID = (int)value; }
	}

	[JsonIgnore]
	public EInventoryID AttachmentProgramID
	{
		get
		{ return InventoryConverter.ConvertIntToInventoryId( this.SerializedAttachmentProgramID ); }

		set
		{ this.SerializedAttachmentProgramID = (int)value; }
	}

	/// <summary>
	/// Adds the same delta to both the per-level and the lifetime counters; resetting the per-level
	/// counter after a level-up is left to the caller.
	/// </summary>
	public void IncreaseExperience(uint expDelta )
	{
		this.SuitTypeExpGainedCurrentLevel += expDelta;
		this.SuitTypeExpGainedTotal += expDelta;
	}
} // end SuitTypeSavedData
	
public static class SuitTypeConverter
{
	public static bool GetEnumFromInt(int thevalue, out ESuitType enumvalue)
	{
		bool returnVal = false;
		// Enum.IsDefined accepts only values that are named members of ESuitType, so a stored int
		// outside them fails here.
		if ( System.Enum.IsDefined(typeof(ESuitType), thevalue) )
		{
			enumvalue = (ESuitType)thevalue;
			returnVal = true;
		}
		else
		{
			enumvalue = ESuitType.ST_Default;
		}
	
		return returnVal;
	}
	
	// serialization helpers
	public static ESuitType ConvertIntToSuitType(int newVal)
	{
		ESuitType return_val = ESuitType.ST_Default;
	
		// GetEnumFromInt already writes ST_Default on failure, so an undefined value ends as
		// ST_Default either way.
		if(!GetEnumFromInt( newVal, out return_val ) )
		{
			return_val = ESuitType.ST_Default;
		}
	
		return return_val;
	} // end ConvertIntToSuitType()
} // end class SuitTypeConverter
