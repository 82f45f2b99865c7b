// Stand-in for the TapTap SDK's TapTap.TapDB.Unity namespace: src imports it but uses none of its
// types, so it only holds a placeholder that makes the using directive compile.
namespace TapTap.TapDB.Unity
{
    internal static class NamespacePlaceholder { }
}
