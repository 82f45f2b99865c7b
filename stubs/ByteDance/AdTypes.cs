// Stand-in for the Pangle (ByteDance.Union) ad types that src/ByteDance's listener interfaces name but
// src never uses: InteractionAd, NativeAd, BannerAd, FeedAd, DrawFeedAd, BUSplashAd. This stand-in
// never loads them.
namespace ByteDance.Union
{
    public sealed class InteractionAd { }

    public sealed class NativeAd { }

    public sealed class BannerAd { }

    public sealed class FeedAd { }

    public sealed class DrawFeedAd { }

    public sealed class BUSplashAd { }
}
