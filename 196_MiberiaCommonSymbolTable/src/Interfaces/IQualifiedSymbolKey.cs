/*
 * Declares a multi-part symbol key with parent and child parts, and ways to prune either.
 */
namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IQualifiedSymbolKey : ISymbolKey
    {
        int KeyCount { get; }
        ISymbolKey ParentKey { get; }
        ISymbolKey ChildKey { get; }

        ISymbolKey PruneParent();

        ISymbolKey PruneChild();
    }
}
