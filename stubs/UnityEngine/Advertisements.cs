// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service. There is no ad network here: no
// ad is ever ready unless a test's own call to MakeReady makes one ready with the result it ends with.
// It records what it was told.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public class MetaData
    {
        public readonly string category;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public MetaData(string category) { this.category = category; }
        public void Set(string key, object value) { values[key] = value; }
        public object Get(string key) { return values.TryGetValue(key, out object v) ? v : null; }
    }

    public static class Advertisement
    {
        const string defaultPlacement = "video";
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
        public static bool isSupported = true;
        /// <summary>The game id of the last Initialize, and the metadata handed in, in order.</summary>
        public static string gameId;
        public static readonly List<MetaData> metaData = new List<MetaData>();
        /// <summary>The placements shown, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        /// <summary>For a test: the next show of this placement ends with this result.</summary>
        public static void MakeReady(string placementId, ShowResult result) { ready[placementId] = result; }

        /// <summary>For a test: forgets what it was told.</summary>
        public static void Reset()
        {
            ready.Clear();
            metaData.Clear();
            shown.Clear();
            gameId = null;
        }

        public static void Initialize(string id) { gameId = id; }
        public static void SetMetaData(MetaData data) { metaData.Add(data); }
        public static bool IsReady() { return IsReady(defaultPlacement); }
        public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }
        public static void Show() { Show(defaultPlacement, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ready.TryGetValue(placementId, out ShowResult r) ? r : ShowResult.Failed;
            ready.Remove(placementId);
            shown.Add(placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
