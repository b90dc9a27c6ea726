namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// A symbol that is also a scope: Scope.AddSymbol keeps it among the named scopes under its key
    /// instead of among the plain symbols (016 ISclScopeSymbol, 121 IPyScopeSymbol build on it).
    /// </summary>
    public interface IScopeSymbol : ISymbol, IScope
    {
    }
}
