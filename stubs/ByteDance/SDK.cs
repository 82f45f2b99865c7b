// Stand-in for the Pangle (ByteDance.Union) SDK entry: hands out the ad loader; no permissions to ask here.
namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative() { return new AdNative(); }

        public static void RequestPermissionIfNecessary() { }
    }
}
