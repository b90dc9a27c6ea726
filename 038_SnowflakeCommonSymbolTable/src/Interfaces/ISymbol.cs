namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// A symbol is identified within a scope only by its key, so two symbols with equal keys
    /// collide there.
    /// </summary>
    public interface ISymbol
    {
        // Key used to identify this symbol inside a scope.
        ISymbolKey Key { get; }
    }
}
