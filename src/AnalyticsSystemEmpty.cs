/*
 * Each override writes one Debug.Log line prefixed with the runtime class name, so a subclass logs
 * under its own name.
 */
using System.Collections.Generic;
using UnityEngine;

// The analytics system with no service behind it: it only logs the events it is given.
public class AnalyticsSystemEmpty : Engine_AnalyticsSystemBase
{
    protected override void StartupInitialization()
    {
        Debug.Log(GetType().Name + " started");
    }

    public override void LogEvent(EAnalyticEvent eventID)
    {
        Debug.Log(GetType().Name + " LogEvent: " + eventID);
    }

    public override void LogEventWithParams(EAnalyticEvent eventID, Dictionary<string, string> keyvalues)
    {
        string paramText = string.Empty;
        // Each pair adds a leading space, so the pairs a=1 and b=2 give " a=1 b=2" after the event
        // id. An empty dictionary adds nothing.
        foreach (KeyValuePair<string, string> pair in keyvalues)
        {
            paramText += " " + pair.Key + "=" + pair.Value;
        }
        Debug.Log(GetType().Name + " LogEventWithParams: " + eventID + paramText);
    }

    public override bool GenericMessage(string message, params object[] args)
    {
        Debug.Log(GetType().Name + " GenericMessage: " + message + " " + string.Join(", ", args));
        // It answers false whatever the message.
        return false;
    }
}
