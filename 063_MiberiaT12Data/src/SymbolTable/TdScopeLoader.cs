using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable;

/// <summary>
/// Scope loader for T12 that records columns as lazy symbols, so their types are resolved only when
/// first needed.
/// </summary>
public class TdScopeLoader : AnsiScopeLoader, ITdScopeLoader
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TdScopeLoader"/> class.
    /// </summary>
    /// <param name="repository">
    /// The symbol repository.
    /// </param>
    /// <param name="scope">
    /// The root scope.
    /// </param>
    /// <param name="keyFactory">
    /// The symbol key factory.
    /// </param>
    protected internal TdScopeLoader(
        Repository repository,
        IScope scope,
        SqlSymbolKeyFactory keyFactory)
        : base(repository, scope, keyFactory)
    {
    }

    public override void AddColumn(string columnName, ICompound referenceExpression, IScope? parent = null)
    {
        // The column keeps its reference expression rather than a type, so resolution waits until
        // the symbol is looked up.
        var symbol = new LazyColumnTdExpressionSymbol(
            KeyFactory.CreateKey(columnName),
            columnName,
            referenceExpression,
            parent ?? CurrentScope.ToScope());
        this.AddSymbol(symbol);
    }
}
