// Stand-in for the SDKWarehouse namespace of the game's SDK helper library: src imports it but uses
// none of its types, so it only holds a placeholder that makes the using directive compile.
namespace SDKWarehouse
{
    internal static class NamespacePlaceholder { }
}
