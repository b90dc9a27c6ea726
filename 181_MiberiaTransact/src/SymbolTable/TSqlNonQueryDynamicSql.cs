using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Decides whether a dynamic TSQL block is one non-query statement.
/// </summary>
public static class TSqlNonQueryDynamicSql
{
    /// <summary>
    /// True when the expression is a dynamic block whose every branch holds a
    /// single data change, DDL, or TRUNCATE statement that returns no rows
    /// through an <c>OUTPUT</c> clause, so it contributes no result set to its caller.
    /// </summary>
    public static bool IsOneNonQueryStatement(ISqlDynamicSqlExpr expression)
    {
        // An empty block is declined because there is no statement to show it is non-query.
        if (expression is not SqlDynamicSqlBlockExpr
            {
                Branches.Count: > 0,
            } block)
        {
            return false;
        }

        foreach (var branch in block.Branches)
        {
            if (branch is not TSqlsUnit unit) return false;
            // Empty statements are dropped, so a branch made of one statement plus trailing empty
            // statements still counts as a single statement.
            var statements = unit.Batches.SelectMany(batch => batch.Statements)
                .Where(statement => statement is TSqlsStat or not TSqlsEmptyStat).ToList();
            // Two statements in a branch, even two non-query ones, decline the whole block.
            if (statements is not { Count: 1 } ||
                statements[0] is not TSqlsStat { Statement: { } statement }
                || !IsNonQueryStatement(statement))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Data changes, TRUNCATE and DDL are modifying SQL with no result set;
    /// any other statement is treated as a query.
    /// </summary>
    private static bool IsNonQueryStatement(ICompound statement)
    {
        // Any other kind of statement, including a select, is treated as a query and returns
        // false.
        if (statement
                is SqlInsertStatement or SqlUpdateStatement or SqlDelete or SqlMergeStatement
                or SqlTruncateTableStatement or SqlDataDefinitionLanguage)
        {
            // An OUTPUT clause without INTO returns rows to the caller.
            return !statement.Descendants(false).OfType<SqlOutputClause>()
                .Any(output => output.Into is { HasValue: false });
        }

        return false;
    }
}
