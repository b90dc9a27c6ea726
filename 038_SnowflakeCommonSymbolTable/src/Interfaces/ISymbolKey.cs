/*
 * Declares the minimal key contract, a single string that identifies a symbol.
 */
namespace Snowflake.Common.SymbolTable.Interfaces
{
    public interface ISymbolKey
    {
        string Key { get; }
    }
}
