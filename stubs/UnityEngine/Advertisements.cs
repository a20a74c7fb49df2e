// Stand-in for Unity's advertisement service, an outside service that is not rebuilt here: no
// ad is shown, and every Show reports Finished at once.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
