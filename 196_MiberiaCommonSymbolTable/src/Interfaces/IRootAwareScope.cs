/*
 * Declares a way to hand a scope its root scope.
 */
namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface IRootAwareScope
    {
        void SetRoot(IScope root);
    }
}
