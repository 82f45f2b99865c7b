// Stand-in for the Pangle (ByteDance.Union) ExpressAd: a template-rendered ad, known by its handle.
namespace ByteDance.Union
{
    public sealed class ExpressAd
    {
        public int handle;
    }
}
