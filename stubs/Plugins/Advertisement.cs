// Stand-in for the engine's ads package (UnityEngine.Advertisements), not the plug-in: a plain ad
// service that shows nothing. It is ready once initialised, and Show answers its callback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Internal, so that a test can start from a service that has not been set up.
        internal static bool initialised;
        internal static int adsShown;
        // Set by a test only: a service with no ad to fill is never ready, and how a shown ad ends.
        internal static bool noFill;
        internal static ShowResult answer = ShowResult.Finished;

        // The service serves the mobile platforms only.
        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialised = true;
        }

        public static bool isReady()
        {
            return initialised && !noFill;
        }

        // Nothing is shown. An ad asked for before Initialize fails, as a service that is not
        // ready would answer; otherwise it ends as answer says, watched to the end by default.
        public static void Show(string zone, ShowOptions options)
        {
            if (initialised)
            {
                adsShown++;
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(initialised ? answer : ShowResult.Failed);
            }
        }
    }
}
