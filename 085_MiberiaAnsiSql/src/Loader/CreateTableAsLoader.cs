/*
 * Base for CREATE TABLE loaders that register the table as a top-level scope under its table name,
 * with subclasses supplying the symbol itself.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// Base class for loading create table statements
/// </summary>
/// <typeparam name="TTable">Table type</typeparam>
/// <typeparam name="TContext">Symbol loader context</typeparam>
public abstract class CreateTableAsLoader<TTable, TContext>(
) : TopLevelScopeLoader<TTable, TContext>
    where TTable : SqlCreateTable
    where TContext : SqlSymbolLoaderContext
{
    protected override IEnumerable<ISqlName> GetSymbolName(TTable node, TContext ctx)
        => [node.TableName];

    /// <summary>
    /// Returns false only for a table filled neither by an AS subquery nor a creation alternative,
    /// outside a procedure. For example, a column-list table inside a procedure is still added.
    /// </summary>
    protected override bool ShouldAddTopLevelObject(TTable node, TContext ctx)
    {
        if (node.TableContentsSource.Value
            is not (SqlAsSubqueryClause or ISqlTableCreationAlternative)
            && !ctx.IsEmbeddedInProcedure)
            return false;
        return true;
    }
}
