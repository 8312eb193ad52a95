/*
 * Builds a fixed in-memory table of five single-use program entries the first time the shared
 * instance is requested, then answers lookups by numeric program ID or by inventory ID. Lookups
 * scan the list with Find and return the first match. They report success with a bool and leave
 * the out value null when nothing matches. Nothing here changes the table after InitTable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////
// SingleUseProgramStaticDataTable

public class SingleUseProgramStaticDataTable
{
    /// <summary>
    /// Guards InitTable so the entries are added only once, however many times it is called.
    /// </summary>
    protected bool ProgramDataTableInitialized = false;
    protected List< SingleUseProgramStaticData >    ProgramDataTable = new List<SingleUseProgramStaticData>();
    
    //////////////////////////////////////////////////////////////////////////
    // Singleton supportz

    private SingleUseProgramStaticDataTable()
    {
        InitTable();
    }

    private static SingleUseProgramStaticDataTable _StaticInstance = null;
    public static SingleUseProgramStaticDataTable Data
    {
        get
        {
            // The shared instance is created lazily on the first read of Data.
            if ( _StaticInstance == null )
            {
                _StaticInstance = new SingleUseProgramStaticDataTable();
                // The constructor already filled the table, so this second call finds the flag set
                // and returns without adding duplicates.
                _StaticInstance.InitTable();
            }

            return _StaticInstance;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // Table initialization as enum

    protected void InitTable()
    {
        if ( !ProgramDataTableInitialized )
        {
            // Entries are added in this order, which is also the order Find searches them.
            SingleUseProgramStaticData elecSpark    = new SingleUseProgramStaticData( SingleUseProgramConsts.Destruction_1_ID, EInventoryID.Program_ElectricSpark,    "Electric Spark",   33,  11,    true );
            ProgramDataTable.Add( elecSpark );

            SingleUseProgramStaticData elecBurst    = new SingleUseProgramStaticData( SingleUseProgramConsts.Destruction_2_ID, EInventoryID.Program_ElectricBurst,    "Electric Burst",   100, 33,    true );
            ProgramDataTable.Add( elecBurst );

            SingleUseProgramStaticData pulseSpark   = new SingleUseProgramStaticData( SingleUseProgramConsts.Destruction_3_ID, EInventoryID.Program_PulseSpark,       "Pulse Spark",      100, 33,    true);
            ProgramDataTable.Add( pulseSpark );

            SingleUseProgramStaticData elecStorm    = new SingleUseProgramStaticData( SingleUseProgramConsts.Destruction_4_ID, EInventoryID.Program_ElectricStorm,   "Electric Storm",    170, 50,    true );
            ProgramDataTable.Add( elecStorm );

            SingleUseProgramStaticData pulseBurst   = new SingleUseProgramStaticData( SingleUseProgramConsts.Destruction_5_ID, EInventoryID.Program_PulseBurst,      "Pulse Burst",      170, 50,    true );
            ProgramDataTable.Add( pulseBurst );

            ProgramDataTableInitialized = true;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // SingleUseProgramStaticData queries

    public bool IsValidStaticData( SingleUseProgramStaticData data )
    {
        bool retVal = false;

        // Membership uses List.Contains, that is, the entry type's Equals, so an entry obtained
        // from this table is reported valid.
        retVal = ProgramDataTable.Contains( data );

        return retVal;
    }

    public bool GetStaticDataForProgram( int programID, out SingleUseProgramStaticData data )
    {
        bool retVal = false;

        // Find returns the first entry with a matching ID, or null, which becomes a false result.
        data = ProgramDataTable.Find( delegate( SingleUseProgramStaticData staticItem ){ return ( staticItem.SingleUseProgramID == programID ); } );
        retVal = ( ( data != null ) ? true : false );

        return retVal;
    }

    public bool GetStaticDataForProgram( EInventoryID programID, out SingleUseProgramStaticData data )
    {
        bool retVal = false;

        // The same search, keyed on the inventory ID instead of the numeric program ID.
        data = ProgramDataTable.Find( delegate( SingleUseProgramStaticData staticItem ){ return ( staticItem.UnifiedInvID == programID ); } );
        retVal = ( ( data != null ) ? true : false );

        return retVal;
    }

}
