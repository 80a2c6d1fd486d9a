// Stand-in for the ByteDance (Pangle) Union ad SDK: the ad object classes that the listener
// interfaces in src/ByteDance/Union name. Nothing in the game loads these ads.
namespace ByteDance.Union
{
    public sealed class BannerAd { }
    public sealed class RewardVideoAd { }
    public sealed class FullScreenVideoAd { }
    public sealed class InteractionAd { }
    public sealed class NativeAd { }
    public sealed class SplashAd { }
    public sealed class DrawFeedAd { }
    public sealed class FeedAd { }
}
