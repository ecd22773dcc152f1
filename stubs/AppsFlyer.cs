// Stand-in for the AppsFlyer analytics SDK (not rebuilt): keeps what it is given and prints that
// tracking started.
using System;

public static class AppsFlyer
{
    public static string devKey, appId, callbackObject;

    public static void setAppsFlyerKey(string key) => devKey = key;

    public static void setAppID(string id) => appId = id;

    public static void init(string key, string callbackObjectName)
    {
        devKey = key;
        callbackObject = callbackObjectName;
        Console.WriteLine("AppsFlyer: tracking started for " + appId);
    }
}
