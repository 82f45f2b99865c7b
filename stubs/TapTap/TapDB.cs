// Stand-in for the TapTap SDK's TapDB analytics (TapTap.TapDB): nothing is sent; each call is
// recorded in memory in Events.
using System.Collections.Generic;

namespace TapTap.TapDB
{
    public static class TapDB
    {
        /// <summary>The calls made so far, e.g. "Init clientId channel version" or "SetUser id".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void Init(string clientId, string channel, string gameVersion, bool isCN)
        {
            Events.Add($"Init {clientId} {channel} {gameVersion} {isCN}");
        }

        public static void AdvertiserIDCollectionEnabled(bool enable)
        {
            Events.Add($"AdvertiserIDCollectionEnabled {enable}");
        }

        public static void SetUser(string userId)
        {
            Events.Add($"SetUser {userId}");
        }
    }
}
