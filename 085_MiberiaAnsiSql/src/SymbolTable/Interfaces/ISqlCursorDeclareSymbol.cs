using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A declared cursor: a scope whose names are those of the query it declares.</summary>
public interface ISqlCursorDeclareSymbol : IScopeSymbol
{
    /// <summary>The scope of the query the cursor declares (null when it has none).</summary>
    IScope Query { get; }
}
