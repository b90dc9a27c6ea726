/*
 * Adds the has-default filter to the WHERE clause of a query decorated as reading default
 * constraints, ANDing it after the existing condition and copying the clause with ctx.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesDefaultConstraintWhereClauseReplacer : TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext context)
    {
        return TSqlDecorations.IsSysTableDefaultConstraints(node, context.ItemInstance);
    }

    protected override SqlWhereClause NewNode(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        // The original condition stays on the left, so it is kept unchanged and the new filter is
        // simply ANDed to it.
        var newAnd = Sql.And(node.Condition, DefaultConstraintFilter.HasDefault());
        return node.Copy(newAnd, ctx);
    }
}
