// Stand-in for the Spine runtime's namespaces (Spine, Spine.Unity): src imports them but uses none of
// their types, so each only holds a placeholder that makes the using directives compile.
namespace Spine
{
    internal static class NamespacePlaceholder { }
}

namespace Spine.Unity
{
    internal static class NamespacePlaceholder { }
}
