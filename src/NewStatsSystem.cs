using UnityEngine;
using System.Collections.Generic;
using System;
using JsonFx.Json;

#region Base Stat Data Container

//container class to hold data about stats
//right now it's simple, but can be extended in the future if we want to add more info to a game stat
//	such as whether or not a stat is persistent - maybe we want to keep track of shapes destoyed 
//	across games and difficultly rungs as sort of local lifetime achievements
//  could also extend this to be some sort of complex unlock with min and max thresholds to unlock a given item
//		"As a reward for destroying over 1000 shapes across all games, you unlock this cool widget!"
//NOTE: make sure the container class is set to publically serializable or it won't show up in the inspector
[Serializable]
public class StatObject
{
    public float StatFloatValue;

    public int StatIntValue;

    public object CustomStatObject;

    public string StatName = string.Empty;

    public StatObject(string statName)
    {
        StatName       = statName;
    }

    public void IncrementIntValue(int incAmt)
    {
        // Both values move together, so either getter sees the increment.
        StatFloatValue += (float)incAmt;
        StatIntValue   += incAmt;
    }

    public void IncrementFloatValue(float incAmt)
    {
        StatFloatValue += incAmt;
        // The int is recomputed from the running float, truncated toward zero. For example, 0.6
        // then 0.6 gives 1.2 and int 1.
        StatIntValue    = (int)StatFloatValue;
    }

    //set the value if the int it's greater than the existing value
    //returns whether or not the value was set (i.e., previous value WAS lower than set value)
    public bool SetIntValueIfGreaterThanExisting(int testValue)
    {
        bool didSet = false;

        // Only the int value is compared. A tie returns false, and setting drops any fraction the
        // float held.
        if (testValue > StatIntValue)
        {
            StatIntValue    = testValue;
            StatFloatValue  = (float)testValue;
            didSet          = true;
        }

        return didSet;
    }
}
#endregion //Base Stat Data

//the fundamental stats container - i tink this sucker is going to be too hefty to use as an attachable component
//just gonna have to be a standalone and store components for the higher-level widget stuff

[Serializable]
public class NewStatsSystem
{
    //the stats store, after the game is started and running - this holds our stats data
    protected List<StatObject> InternalStats = new List<StatObject>();

    public NewStatsSystem() { }

    public List<StatObject> PropStatObject {
        // This is the live list, so changes made through it go straight into the store.
        get { return InternalStats; }
    }

    //returns whether or not the value was set
    public bool AddStatOrSetIfGreaterThanExisting(string statName, int testValue)
    {
        bool didSet = false;

        if(IsValidStatName(statName))
        {
            // A new stat starts at 0, so a testValue of 0 or less creates the stat but leaves it
            // at 0 and returns false.
            StatObject statObject = GetOrCreateStatObject(statName);

            if(statObject != null)
            {
                didSet = statObject.SetIntValueIfGreaterThanExisting(testValue);
            }
        }

        return didSet;
    }

    //just add the stat if it's missing, then update its value
    public void AddOrIncrementStat(string statName, int increment)
    {
        if(IsValidStatName(statName))
        {
            StatObject stObj = GetOrCreateStatObject(statName);

            if(stObj != null)
            {
                stObj.IncrementIntValue(increment);
            }
        }
    }

    public void AddOrIncrementFloatStat(string statName, float increment)
    {
        if (IsValidStatName(statName))
        {
            StatObject stObj = GetOrCreateStatObject(statName);

            if (stObj != null)
            {
                stObj.IncrementFloatValue(increment);
            }
        }
    }

    //returns whether or not a given object name is valid
    //this function is basic - it just verifies the string isn't null or empty
    public bool IsValidStatName(string statName)
    {
        bool isValid = false;


        // Names of only whitespace pass.
        if(!String.IsNullOrEmpty(statName))
        {
            isValid = true;
        }

        return isValid;
    }

    //retrieve the first stat with the specified name
    //returns null if it's not found, or the name is invalid
    //because this is a null-checked operation, we don't need to do a null check before using the
    //  returned object
    public StatObject GetStatObject(string statName)
    {

        if(IsValidStatName(statName))
        {
            // Names match case-sensitively. CreateStatObject adds a name only when it is missing,
            // so the first match is the only one.
            return InternalStats.Find(so => so.StatName == statName);
        }
        else
        {
            return null;
        }
    }

    //API for creating a stat object at runtime, if we would like
    //	returns various values corresponding to success or failure

    public enum ECreateStatObjResult
    {
        GenericFailure,
        FailureInvalidName,
        FailureDupFound,
        SuccessCreated,
    }

    //returns the result of the search, and an out parameter that may contain the created stat object
    //in some cases
    public ECreateStatObjResult CreateStatObject(string statName, out StatObject newObj,
                                                 bool returnExistingIfDuplicate)
    {
        ECreateStatObjResult retVal = ECreateStatObjResult.GenericFailure;

        if(IsValidStatName(statName))
        {

            StatObject statobj = GetStatObject(statName);
            if(statobj == null)
            {
                //create our new existence
                statobj = new StatObject(statName);

                //store it in our data structures
                InternalStats.Add(statobj);

                //indicate success
                retVal = ECreateStatObjResult.SuccessCreated;

                //pass back our reference
                newObj = statobj;
            }
            else
            {
                retVal = ECreateStatObjResult.FailureDupFound;
                if(returnExistingIfDuplicate)
                    newObj = statobj;
                else
                    newObj = null;
            }
        }
        else
        {
            retVal = ECreateStatObjResult.FailureInvalidName;
            newObj = null;
        }

        return retVal;
    }

    //if a caller just needs to get a copy of the stat
    //returns user object if possible, or null
    public StatObject GetOrCreateStatObject(string statName)
    {
        StatObject retObj = null;

        if(IsValidStatName(statName))
        {
            retObj = GetStatObject(statName);
            //didn't find out stat object, create one and add it to our book-keeping lists
            if(retObj == null)
            {
                StatObject sObj;
                // The name was just found missing, so this call creates it.
                ECreateStatObjResult retVal = CreateStatObject(statName, out sObj, false);

                if(retVal == ECreateStatObjResult.SuccessCreated)
                {
                    retObj = sObj;
                }

            }
        }

        return retObj;
    }

    //returns the int value of the specified stat
    //returns supplied default value if the specified stat name is bogus
    public int GetIntValueOrUseDefault(string statName, int defaultValue)
    {
        // The default stands in only for a missing stat or an invalid name; a stat at 0 gives 0.
        int rVal = defaultValue;
        StatObject statObj = GetStatObject(statName);

        if(statObj != null)
        {
            rVal = statObj.StatIntValue;
        }

        return rVal;
    }

    public float GetFloatValueOrUseDefault(string statName, float defaultValue)
    {
        float rVal = defaultValue;
        StatObject statObj = GetStatObject(statName);

        if (statObj != null)
        {
            rVal = statObj.StatFloatValue;
        }

        return rVal;
    }
}

//intermediate component for stats - just holds the stats container class for a component-style access in the hierarchy
public class NewStatsSystemComponent : CoreMonoBehaviour
{
    public NewStatsSystem StatsToView = new NewStatsSystem();
}
