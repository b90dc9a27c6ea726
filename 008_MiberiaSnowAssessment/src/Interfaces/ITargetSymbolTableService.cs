namespace Miberia.Snow.Assessment.Interfaces;

using Miberia.Common.SymbolTable.Interfaces;

/// <summary>
/// Gives access to the target symbol table.
/// </summary>
public interface ITargetSymbolTableService
{
    /// <summary>
    /// Tells callers whether target symbols should be gathered from the AST.
    /// </summary>
    bool ShouldCollectFromAst();

    ISymbol GetTargetSymbol(ISymbolKey symbolKeyKey);

    /// <summary>
    /// Creates a resolver over the target side, separate from the source resolver.
    /// </summary>
    ISymbolResolver CreateTargetResolver();
}
