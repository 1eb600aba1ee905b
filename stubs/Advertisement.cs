// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which cannot be reached here. It
// writes each ad shown to the console and hands resultCallback the viewer's result: Finished, as if
// the ad was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
        public bool pause;
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine($"[ads] initialized {gameId}{(testMode ? " in test mode" : "")}");
        }

        public static bool isReady() => isInitialized;

        public static void Show() => Show("defaultZone", null);

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("[ads] shows " + zoneId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
