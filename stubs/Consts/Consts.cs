// Stand-in for the Consts namespace of the game's SDK helper library: src imports it but uses none of
// its types, so it only holds a placeholder that makes the using directive compile.
namespace Consts
{
    internal static class NamespacePlaceholder { }
}
