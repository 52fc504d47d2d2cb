// Stand-in for Unity's ad and analytics services: no ad network and no analytics service (not
// their code). An ad "shows" at once and reports the result the host chose, Finished by default.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = Host.nextAdResult;
            Host.nextAdResult = ShowResult.Finished;
            Debug.Log("Ad shown: " + (placementId ?? "default") + " -> " + result);
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset() { isInitialized = false; isShowing = false; }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
