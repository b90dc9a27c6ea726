/*
 * Rewrites two-argument TO_UTC_TIMESTAMP(ts, zone) into CONVERT_TIMEZONE(zone, 'UTC', CAST(ts AS
 * TIMESTAMP_NTZ)). The original call is marked as a Direct migration.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region HvToUtcTimestampReplacer
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvToUtcTimestampReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
{
    protected override object SelectionKey => "TO_UTC_TIMESTAMP";

    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
    {
        // Calls with any other argument count are not rewritten.
        return node.ArgumentList.Arguments.Count == 2;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        var firstArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
        var secondArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

        ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Direct);

        // The timestamp is cast to TIMESTAMP_NTZ because the three-argument CONVERT_TIMEZONE in
        // Snowflake reads a zone-less timestamp as local time in the source zone.
        var castedFirstArg = Sql.ExplicitCast(FunctionArgumentUtils.GetExpression(firstArg), Sql.DateTimeType(Sql.TimestampNTZ()));

        // The order is source zone, target zone, timestamp. So to_utc_timestamp(t, 'Asia/Tokyo')
        // becomes CONVERT_TIMEZONE('Asia/Tokyo', 'UTC', CAST(t AS TIMESTAMP_NTZ)).
        var convertTimezoneArgs = new List<SqlArgumentBase>
        {
            Sql.Argument(FunctionArgumentUtils.GetExpression(secondArg)),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal("UTC"))),
            Sql.Argument(castedFirstArg)
        };

        return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("CONVERT_TIMEZONE")), Sql.ArgumentList(convertTimezoneArgs));
    }
}
#endregion
