/*
 * Rewrites an equality that TSqlTranLocksDecorations marks as a tran-locks object match into three
 * ANDed checks. These test the lock's database identifier against CURRENT_DATABASE() and two
 * resource-name parts against the matched name's segments. The name and the qualifier both come
 * from decorations on the node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTranLocksObjectMatchReplacer
    : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => TSqlTranLocksDecorations.TryGetTranLocksObjectMatch(node, ctx.ItemInstance, out _);

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // The result is not checked because IsApplicable already returned true for this node and
        // item instance.
        TSqlTranLocksDecorations.TryGetTranLocksObjectMatch(node, ctx.ItemInstance, out var qualifiedName);
        // For example, "dbo.Orders" splits into "dbo" (parts[0]) and "Orders" (parts[1]).
        var parts = qualifiedName.Split('.');
        var qualifier = TSqlTranLocksDecorations.GetTranLocksResourceQualifier(node, ctx.ItemInstance);

        var dbMatch = Sql.Eql(
            TSqlTranLocksSupport.BuildLockDatabaseIdentifier(qualifier),
            Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_DATABASE")));
        // The first segment is matched against resource-name part 2 and the second against part 3.
        var schemaMatch = TSqlTranLocksSupport.BuildResourceNamePartMatch(qualifier, 2, parts[0]);
        var tableMatch = TSqlTranLocksSupport.BuildResourceNamePartMatch(qualifier, 3, parts[1]);

        // The nesting builds (database AND part 2) AND part 3.
        return Sql.And(Sql.And(dbMatch, schemaMatch), tableMatch);
    }
}
