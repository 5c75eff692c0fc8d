// Stand-in for AdColony: a rewarded video for the configured zones, its result raised on a later frame.
using System;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    static string[] zones = new string[0];

    public static void Configure(string version, string appId, params string[] zoneIds) { zones = zoneIds; }

    public static bool IsV4VCAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }

    public static bool ShowV4VC(bool popup, string zoneId)
    {
        Console.WriteLine("[ad] rewarded video shown");
        Later.Run(() =>
        {
            if (OnVideoFinished != null) OnVideoFinished(true);
            if (OnV4VCResult != null) OnV4VCResult(true, "heart", 1);
        });
        return true;
    }
}
