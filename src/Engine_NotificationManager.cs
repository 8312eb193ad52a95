/*
 * Lets components publish and subscribe to named categories. Each category maps to a multicast
 * callback and a counter of nested dispatches. AddListener creates a category entry on first use,
 * and RemoveListener deletes the entry once no callbacks remain. SendNotification calls a
 * category's callbacks at once, in the order they were added. A shared instance is built lazily,
 * but other instances can be made, each with its own table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base type for the payload passed to listeners; subclasses carry data for each category.
/// </summary>
public abstract class NMEventArgs : System.EventArgs
{
}

public class Engine_NotificationManager
{
    protected class CategoryCallInfo
    {
        public NotificationCallback CallerEvent;
        /// <summary>
        /// Raised before each dispatch and lowered after it, so it goes above one when a handler
        /// sends the same category again.
        /// </summary>
        public int RecursiveCounter;
    }

    protected Dictionary<string, CategoryCallInfo> CategoryNotificationTable = new Dictionary<string, CategoryCallInfo>();

    public Engine_NotificationManager()
    {
        if (CategoryNotificationTable == null)
        {
            CategoryNotificationTable = new Dictionary<string, CategoryCallInfo>();
        }
    }

    private static Engine_NotificationManager InternalInstance = null;
    public static Engine_NotificationManager SharedInstance
    {
        get
        {
            if (InternalInstance == null)
            { InternalInstance = new Engine_NotificationManager(); }

            return InternalInstance;
        }
    }

    public delegate void NotificationCallback(string category, Component sender, NMEventArgs e);

    //Add's a listener for this category
    //returns false if notification is invalid or category is invalid
    public virtual bool AddListener(string category, NotificationCallback notification)
    {
        bool retval = false;

        if (notification != null && !string.IsNullOrEmpty(category))
        {
            if (CategoryNotificationTable.ContainsKey(category) == false)
            {
                //this is the first callback for this notification
                CategoryNotificationTable.Add(category, new CategoryCallInfo());
            }

            //do the actual add
            CategoryNotificationTable[category].CallerEvent += notification;

            retval = true;
        }

        return retval;
    }

    //Removes a listener for this category
    //returns false if notification is invalid or category is invalid
    public virtual bool RemoveListener(string category, NotificationCallback notification)
    {
        bool retval = false;

        if (notification != null && !string.IsNullOrEmpty(category))
        {
            if (CategoryNotificationTable.ContainsKey(category))
            {
                //do the actual remove
                CategoryCallInfo CCInfo = CategoryNotificationTable[category];

                // RemoveAll drops every copy of the callback, not just one. For example, with A
                // added twice and B once, removing A leaves only B; removing B next yields null,
                // and the category entry is deleted.
                System.Delegate PostRemove = System.Delegate.RemoveAll(CCInfo.CallerEvent, notification);
                if (PostRemove != null)
                {
                    CCInfo.CallerEvent = PostRemove as NotificationCallback;
                }
                else
                {
                    CategoryNotificationTable.Remove(category);
                }
            }
            else
            {
                Debug.LogWarning("Unable to find category (" + category + ") for RemoveListener");
            }

            // Returns true even when the category was not found; false means only a null callback
            // or an empty category.
            retval = true;
        }

        return retval;
    }

    //returns false if we fail to send for any reason
    public bool SendNotification(string category, Component sender, NMEventArgs args)
    {
        //we return true if we send the message
        bool retval = false;

        if (!string.IsNullOrEmpty(category) && CategoryNotificationTable.ContainsKey(category))
        {
            CategoryCallInfo TempCCInfo = CategoryNotificationTable[category];
            // Delegates are immutable, so listeners that subscribe or unsubscribe during the call
            // do not change the list this dispatch calls.
            NotificationCallback TempHandler = TempCCInfo.CallerEvent;
            if (TempHandler != null)
            {
                TempCCInfo.RecursiveCounter++;
                // If a handler throws, the exception leaves SendNotification, and the handlers
                // after it are not called.
                TempHandler(category, sender, args);
                TempCCInfo.RecursiveCounter--;

                retval = true;
            }
            else
            {
                Debug.LogError("null notification callback found for category (" + category + ")");
            }
        }

        // False when the category is empty or has no entry.
        return retval;
    }


    //DEBUG DUMP FUNCTION
    public void DumpTableInfo()
    {
        if (CategoryNotificationTable != null)
        {
            foreach (KeyValuePair<string, CategoryCallInfo> kvp in CategoryNotificationTable)
            {
                string TempString = kvp.Key;
                System.Delegate[] TempD = kvp.Value.CallerEvent.GetInvocationList();

                Debug.Log("message:" + TempString);
                foreach (System.Delegate d in TempD)
                {
                    Debug.Log("     target type:" + (d.Target != null ? d.Target.GetType() : d.Method.DeclaringType) + " ToString:" + d.Target);
                }
            }
        }
    }
}
