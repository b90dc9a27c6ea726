/*
 * Declares the basic symbol contract: anything identified by a symbol key.
 */
namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface ISymbol
    {
        ISymbolKey Key { get; }
    }
}
