using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decides whether a cursor loop can actually remove rows.
/// </summary>
public static class TSqlCursorRowRemovalAnalysis
{
    private static readonly IdentifierNameComparer TransactNames =
        IdentifierNameComparerFactory.Create("Transact", null);

    public static bool MayRemoveUnfetchedRows(
        IEnumerable<ISqlStatement> openStatements,
        SqlSelectBody cursorQuery,
        TSqlPreProcessContext ctx)
    {
        // The OPEN statements are flattened once, so an EXECUTE or a write nested anywhere inside
        // them is seen by both checks below.
        var withinOpen = openStatements.SelectMany(SelfAndDescendants).ToList();
        if (withinOpen.OfType<SqlExecute>().Any())
        {
            return true; // dynamic SQL -> unknown tables
        }

        // With no writes the loop cannot remove rows, so the read tables are never collected in
        // that case.
        var writes = withinOpen.OfType<ISqlCompound>().Where(IsWrite).ToList();
        if (writes.Count == 0)
        {
            return false;
        }

        // Table names are compared with the Transact identifier comparer rather than ordinally, so
        // differently spelled references to one table match.
        var readTables = new HashSet<string>(TransactNames);
        if (!TryCollectReadTables(cursorQuery, ctx, readTables))
        {
            return true; // query reads something outside plain named tables
        }

        // Rows may be removed when a write touches a table the query reads,
        // or when the input may define a trigger that does so.
        return writes.Any(write => !LeavesReadTablesAlone(write, readTables, ctx))
            || InputMayDefineTrigger(ctx);
    }

    private static IEnumerable<IAst> SelfAndDescendants(ISqlStatement statement)
    {
        yield return statement;
        foreach (var node in statement.Descendants())
        {
            yield return node;
        }
    }

    private static bool IsWrite(ISqlCompound node) => node is ISqlTransactionalDml
        or SqlTruncateTableStatement
        or SqlWithCte { Statement: ISqlTransactionalDml };

    /// <summary>
    /// Collects the tables a query reads. False means the query also reads from
    /// something that is NOT a plain table, so the analysis can't bound the reads.
    /// </summary>
    private static bool TryCollectReadTables(
        SqlSelectBody cursorQuery,
        TSqlPreProcessContext ctx,
        HashSet<string> readTables)
    {
        foreach (var node in cursorQuery.Descendants())
        {
            switch (node)
            {
                case SqlTableOrQueryFactor factor:
                    var tableName = factor.GetName();
                    if (tableName is null)
                    {
                        // A factor with no name, such as a derived table, is skipped here. Its
                        // inner tables are still visited as later descendants.
                        continue;
                    }
                    if (!IsTableOrUnknown(tableName, ctx))
                    {
                        return false;
                    }
                    // Only the object part is kept, so tables of the same name in different
                    // schemas collide. That can only add matches, which leans toward "may remove".
                    readTables.Add(ObjectPart(tableName));
                    break;

                case TSqlVariableFactor variable:
                    readTables.Add(ObjectPart(variable.Variable));
                    break;

                // A table expression with no SELECT body inside cannot be bounded, and neither can
                // a function call.
                case SqlTableOrQueryFactorExpression expression
                    when expression.TableOrQuery is SqlFunctionExpr
                        || !expression.TableOrQuery.Descendants().OfType<SqlSelectBody>().Any():
                    return false; // a function or other source - can't say what it reads
            }
        }
        return true;
    }

    /// <summary>
    /// True when the write provably touches no table the OPEN cursor query reads.
    /// </summary>
    private static bool LeavesReadTablesAlone(ISqlCompound write, HashSet<string> readTables, TSqlPreProcessContext ctx)
    {
        switch (write)
        {
            // Only the first insertion target is checked. Target kinds other than a name or a
            // variable count as touching a read table.
            case SqlInsertStatement insert when insert.Descendants().OfType<SqlInsertionTarget>().FirstOrDefault()
                is { } target:
                return target switch
                {
                    SqlInsertionTargetName targetName => IsUnreadTable(targetName.GetName(), readTables, ctx),
                    TSqlInsertionTargetVariable variable =>
                        !readTables.Contains(variable.AtNameExpr.GetExpressionName(NameFormat.QuotedInChain)),
                    _ => false,
                };

            case SqlMergeStatement merge:
                return IsUnreadTable(merge.GetTargetTable(), readTables, ctx);

            case SqlTruncateTableStatement truncate:
                return truncate.Names.All(name => IsUnreadTable(name, readTables, ctx));

            // A DELETE without a table name falls through to the default case and counts as
            // touching.
            case TSqlDelete delete when delete.TableName.HasValue:
                return IsUnreadTable(delete.GetTableName(), readTables, ctx)
                    && FactorNames(delete).All(name => IsUnreadTable(name, readTables, ctx));

            case SqlWithCte cte:
                return FactorNames(cte).All(name => IsUnreadTable(name, readTables, ctx));

            case SqlUpdateStatement update:
                // An update target that is not a named element passes null, which counts as
                // touching.
                return update.TargetTable.All(target => IsUnreadTable(target is ISqlNamedElement named ? named.GetName() : null, readTables, ctx))
                    && FactorNames(update).All(name => IsUnreadTable(name, readTables, ctx));

            // Any other kind of write is assumed to touch a read table.
            default:
                return false;
        }
    }

    /// <summary>
    /// A null name, or a name resolving to a non-table such as a view, is never treated as unread.
    /// </summary>
    private static bool IsUnreadTable(ISqlName? name, HashSet<string> readTables, TSqlPreProcessContext ctx) =>
        name is not null && IsTableOrUnknown(name, ctx) && !readTables.Contains(ObjectPart(name));

    private static IEnumerable<ISqlName> FactorNames(ISqlCompound statement)
    {
        foreach (var node in statement.Descendants())
        {
            switch (node)
            {
                case SqlTableOrQueryFactor factor when factor.GetName() is { } name:
                    yield return name;
                    break;
                case TSqlVariableFactor variable:
                    yield return variable.Variable;
                    break;
            }
        }
    }

    /// <summary>
    /// A name with no object part maps to the empty string rather than null, so it can still go
    /// into the set.
    /// </summary>
    private static string ObjectPart(ISqlName name) => name.GetName(NameFormat.ObjectNameOnly) ?? string.Empty;

    /// <summary>
    /// True when the name does not resolve to something that is not a table.
    /// </summary>
    private static bool IsTableOrUnknown(ISqlName name, TSqlPreProcessContext ctx)
    {
        var symbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(name, false);

        // A name the resolver does not know, or any name when there is no resolver, is treated as
        // a table, so it is still compared by name.
        return symbol is null || symbol is ITableSymbol;
    }

    /// <summary>
    /// Whether the input the package converts can define a DML trigger at all,
    /// at database and schema level included. The answer is cached in the context.
    /// </summary>
    private static bool InputMayDefineTrigger(TSqlPreProcessContext ctx)
    {
        // A null cached value means the check has not run yet for this context.
        if (ctx.InputMayDefineTrigger is { } cached)
        {
            return cached;
        }

        // The outermost scope holds the databases and schemas, which hold the triggers.
        var databaseScope = ctx.SymbolResolver?.ScopeStack?.LastOrDefault().Scope;
        // Without a resolver or a scope stack, a trigger is assumed possible.
        var result = databaseScope is null || ScopeDefinesTrigger(databaseScope);

        ctx.InputMayDefineTrigger = result;

        return result;
    }

    private static bool ScopeDefinesTrigger(IScope scope)
    {
        foreach (var symbol in scope.NamedSymbols())
        {
            // Built-in triggers are ignored. Only triggers defined by the input count.
            if (symbol is TriggerSymbol { IsBuiltInElement: false })
            {
                return true;
            }

            // Databases and schemas are scopes themselves, so the search recurses into them to
            // reach nested triggers.
            if (symbol is DbSchemaSymbol or DatabaseSymbol
                && ScopeDefinesTrigger((IScope)symbol))
            {
                return true;
            }
        }

        return false;
    }
}
