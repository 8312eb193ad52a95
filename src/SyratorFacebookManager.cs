using System;
using UnityEngine;

public class SyratorFacebookManager
{
    public static SyratorFacebookManager GetManager() { throw new NotImplementedException(); }
    public void PostMessage(string msg) { throw new NotImplementedException(); }
    public void RequestLogout() { throw new NotImplementedException(); }
}
