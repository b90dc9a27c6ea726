/*
 * Extends the ANSI scope loader with T-SQL defaults, namely the default schema and the temp
 * database, plus an optional queue for wildcard projections whose expansion is postponed. Columns
 * added through AddColumn become lazy expression symbols placed in the current scope unless
 * another parent is given.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable;

public class TSqlScopeLoader : AnsiScopeLoader, ITSqlScopeLoader, IAnsiScopeLoader, IScopeLoader
{
    private readonly DeferredWildcardProjectionQueue? deferredWildcardProjections;
    /// <summary>
    /// Counts the projections queued by this loader; each one gets the next value as its Sequence,
    /// starting at 0, so queue order can be recovered later.
    /// </summary>
    private int deferredWildcardProjectionCount;

    public TSqlScopeLoader(
        Repository repository,
        IScope scope,
        SqlSymbolKeyFactory keyFactory,
        string defaultSchema,
        string tempDatabase,
        DeferredWildcardProjectionQueue? deferredWildcardProjections = null)
        : base(repository, scope, keyFactory)
    {
        DefaultSchema = defaultSchema;
        TempDatabase = tempDatabase;
        this.deferredWildcardProjections = deferredWildcardProjections;
    }

    public override string TempDatabase { get; }

    protected override string DefaultSchema { get; }

    public bool DeferWildcardProjection(DeferredWildcardProjection projection)
    {
        // Without a queue the caller gets false and must deal with the projection itself;
        // IsWildcardProjectionTarget likewise answers false.
        if (deferredWildcardProjections == null)
        {
            return false;
        }

        deferredWildcardProjections.Enqueue(projection with { Sequence = deferredWildcardProjectionCount++ });
        return true;
    }

    public bool IsWildcardProjectionTarget(string fileName, string objectName)
    {
        return deferredWildcardProjections?.IsPendingTarget(fileName, objectName) ?? false;
    }

    public override void AddColumn(string columnName, ICompound referenceExpression, IScope? parent = null)
    {
        var column = new LazyColumnTSqlExpressionSymbol(
            KeyFactory.CreateKey(columnName),
            columnName,
            referenceExpression,
            parent ?? CurrentScope.ToScope());
        AddSymbol(column);
    }
}
