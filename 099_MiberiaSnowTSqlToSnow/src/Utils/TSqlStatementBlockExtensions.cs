using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Block-normalization helpers shared by the migration paths that must
/// read a statement block as a flat statement list.
/// </summary>
public static class TSqlStatementBlockExtensions
{
    /// <summary>
    /// Filters SQL Server empty statements out of a statement sequence.
    /// </summary>
    public static IEnumerable<ISqlStatement> WithoutEmptyStatements(
        this IEnumerable<ISqlStatement> statements) =>
        statements.Where(statement => statement is not TSqlEmptyStat);

    /// <summary>
    /// Peels a T-SQL position wrapper down to its inner statement.
    /// </summary>
    public static ISqlStatement UnwrapStatement(this ISqlStatement statement) =>
        statement is TSqlStat stat ? stat.Stat : statement;

    /// <summary>
    /// Yields the flat statement sequence of a block: peels
    /// <see cref="TSqlStat"/> position wrappers, drops empty statements and
    /// recursively dissolves nested compound statement blocks.
    /// </summary>
    public static IEnumerable<ISqlStatement> FlattenBlocks(
        this IEnumerable<ISqlStatement> statements)
    {
        foreach (var next in statements)
        {
            // Wrappers are removed before the type tests, otherwise wrapped empty or compound
            // statements would pass through unchanged.
            var unwrapped = next.UnwrapStatement();
            if (unwrapped is TSqlEmptyStat)
                continue;
            // Nested blocks are flattened recursively, so a block at any depth contributes only
            // its leaf statements, in source order.
            if (unwrapped is SqlCompoundStat compound)
                foreach (var inner in compound.Statements.FlattenBlocks())
                    yield return inner;
            else
                yield return unwrapped;
        }
    }
}
