// Stand-in for the Pangle (ByteDance.Union) reward video interaction listener.
namespace ByteDance.Union
{
    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }
}
