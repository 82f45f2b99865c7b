// Stand-in for SuperScrollView's LoopListViewInitParam: optional settings for InitListView; this
// stand-in has none (src passes null).
namespace SuperScrollView
{
    public class LoopListViewInitParam { }
}
