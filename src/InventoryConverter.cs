/*
 * Converts raw integers to enum values, returning a given default, or EInventoryID.INVALID, when
 * the integer is not a defined member.
 */
using UnityEngine;
using System;

public static class InventoryConverter
{
    #region INVENTORYCONVERSIONFUNCTIONS
    /// <summary>
    /// T's underlying type must be int, since Enum.IsDefined throws when the value's type does not
    /// match. A defined value is parsed from its numeric string, so 3 is parsed from "3".
    /// </summary>
    public static bool ToEnum<T> ( int enumInt, out T enumvalue, T defaultValue) where T : struct, IConvertible
    {
        bool returnValid = false;

        if ( Enum.IsDefined ( typeof ( T ), enumInt ) )
        {
            enumvalue = (T)Enum.Parse (typeof(T), enumInt.ToString());
            returnValid = true;
        }
        else
        {
            enumvalue = defaultValue;
        }
    
        return returnValid;
    }

    public static bool GetEnumFromInt(int thevalue, out EInventoryID enumvalue) 
    {
		bool returnValid = false;
       
        if(Enum.IsDefined(typeof(EInventoryID), thevalue)) { 
            enumvalue = (EInventoryID)thevalue;
			returnValid = true;			
        }
        else
        {
            enumvalue = EInventoryID.INVALID;
        }
       
        return returnValid;
    }

	/// <summary>
	/// Any undefined integer gives INVALID, because GetEnumFromInt already sets it on failure.
	/// </summary>
	public static EInventoryID ConvertIntToInventoryId(int newVal)
	{
		EInventoryID theEnum = EInventoryID.INVALID;
		if(!InventoryConverter.GetEnumFromInt(newVal, out theEnum))
		{
			theEnum = EInventoryID.INVALID;
		}
	
        return theEnum;
    }
    #endregion
}
