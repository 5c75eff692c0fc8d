// Stand-in for Flurry analytics: prints each event and its parameters (sorted by key).
using System;
using System.Collections;
using System.Collections.Generic;

public static class FlurryManager
{
    public static void logEvent(string eventName) { Console.WriteLine("[flurry] " + eventName); }

    public static void logEvent(string eventName, Hashtable parameters)
    {
        List<string> pairs = new List<string>();
        foreach (DictionaryEntry e in parameters) pairs.Add(e.Key + "=" + e.Value);
        pairs.Sort();
        Console.WriteLine("[flurry] " + eventName + " " + string.Join(", ", pairs));
    }
}
