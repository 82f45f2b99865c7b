// Stand-in for the Communication namespace of the game's networking library: src imports it but uses
// none of its types, so it only holds a placeholder that makes the using directive compile.
namespace Communication
{
    internal static class NamespacePlaceholder { }
}
