// Stand-in for the Pangle (ByteDance.Union) RewardVideoAd: showing it plays no video; it reports show,
// video complete, a verified reward (the slot's name and amount) and close to the interaction listener.
using System;

namespace ByteDance.Union
{
    public sealed class RewardVideoAd : IDisposable
    {
        readonly AdSlot adSlot;
        IRewardAdInteractionListener interactionListener;
        IAppDownloadListener downloadListener;
        bool shown;

        internal RewardVideoAd(AdSlot adSlot) { this.adSlot = adSlot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { interactionListener = listener; }

        public void SetDownloadListener(IAppDownloadListener listener) { downloadListener = listener; }

        /// <summary>0: the ad offers no app download or landing page.</summary>
        public int GetInteractionType() { return 0; }

        /// <summary>An ad shows once; later calls do nothing.</summary>
        public void ShowRewardVideoAd()
        {
            if (shown) return;
            shown = true;
            if (interactionListener == null) return;
            interactionListener.OnAdShow();
            interactionListener.OnVideoComplete();
            interactionListener.OnRewardVerify(true, adSlot.rewardAmount, adSlot.rewardName);
            interactionListener.OnAdClose();
        }

        public void Dispose()
        {
            interactionListener = null;
            downloadListener = null;
        }
    }
}
