/*
 * Removes a WHERE clause, through the base removal replacer, when its whole condition carries the
 * removal mark, for both Sy and TSql sources.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSqlWhereClauseReplacer : BaseRemoveNodeReplacer<SqlWhereClause, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        return node.Condition.GetShouldNodeBeRemoved(ctx.ItemInstance);
    }
}
