using System;
using UnityEngine;

public class SyratorTwitterManager
{
    public static SyratorTwitterManager GetManager() { throw new NotImplementedException(); }
    public void SendTweet(string msg, EAnalyticEvent ev) { throw new NotImplementedException(); }
    public void RequestLogout() { throw new NotImplementedException(); }
}
