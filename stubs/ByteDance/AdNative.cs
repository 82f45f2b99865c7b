// Stand-in for the Pangle (ByteDance.Union) AdNative loader: a reward video "loads" at once and is
// handed to the listener, with no network and no billing.
namespace ByteDance.Union
{
    public sealed class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
            listener.OnRewardVideoCached();
        }
    }
}
