// Stand-in for the Pangle (ByteDance.Union) ExpressRewardVideoAd: the template-rendered reward video;
// src only names it in a listener callback, and this stand-in never loads one.
namespace ByteDance.Union
{
    public sealed class ExpressRewardVideoAd { }
}
