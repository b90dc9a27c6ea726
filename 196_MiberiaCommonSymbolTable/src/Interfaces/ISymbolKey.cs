/*
 * Declares a symbol key exposed as a single string.
 */
namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface ISymbolKey
    {
        string Key { get; }
    }
}
