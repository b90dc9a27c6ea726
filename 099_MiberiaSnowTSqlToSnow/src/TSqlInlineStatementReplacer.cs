/*
 * Statement handler that, inside a table-valued function body, rebuilds any statement carrying a
 * semicolon as a Snow statement with default passed for the semicolon. The rebuilt statement is
 * returned as the sole replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Drops the semicolon terminator from statements inside a table-valued function body.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlInlineStatementReplacer : TSqlStatHandler
{
    /// <summary>
    /// Statements without a semicolon are not handled here.
    /// </summary>
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
            => context.IsInTableValuedFunction
                && node.Semicolon.HasValue;

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // Only the inner statement is carried over.
        result = [Sf.Stat(node.Stat, semicolon: default)];
        return true;
    }
}
