// Stand-in for the Pangle (ByteDance.Union) AdSlot and its Builder: the request settings for one ad.
using System;

namespace ByteDance.Union
{
    /// <summary>
    /// Settings are only stored here, and a reward video reads back just the reward name and
    /// amount; the SDK's slot carries all of them into its ad request.
    /// </summary>
    public sealed class AdSlot
    {
        internal string codeId;
        internal bool supportDeepLink;
        internal int imageWidth, imageHeight;
        internal string rewardName;
        internal int rewardAmount;
        internal string userId;
        internal string mediaExtra;
        internal int orientation;
        internal float expressViewWidth, expressViewHeight;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId) { slot.codeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { slot.supportDeepLink = support; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { slot.imageWidth = width; slot.imageHeight = height; return this; }
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string userId) { slot.userId = userId; return this; }
            public Builder SetMediaExtra(string extra) { slot.mediaExtra = extra; return this; }
            /// <summary>Takes src's AdOrientation (defined in the game assembly, so typed as Enum here).</summary>
            public Builder SetOrientation(Enum orientation) { slot.orientation = Convert.ToInt32(orientation); return this; }
            public Builder SetExpressViewAcceptedSize(float width, float height) { slot.expressViewWidth = width; slot.expressViewHeight = height; return this; }
            /// <summary>
            /// Returns the builder's one slot, not a copy: setters called after Build change slots
            /// already handed out, whereas the SDK's Build makes a new slot each call.
            /// </summary>
            public AdSlot Build() { return slot; }
        }
    }
}
