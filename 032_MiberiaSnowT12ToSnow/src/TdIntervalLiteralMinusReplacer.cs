/*
 * Rewrites a subtraction of two intervals when the migration does not use an interval datatype.
 * AreBothInterval in the shared base decides whether both operands qualify and may fill the local
 * context. GeneratesFunctionOrExpression then builds the replacement from that context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIntervalLiteralMinusReplacer : TdIntervalLiteralReplaceAstDelegate<SqlMinus, SqlExpr>
{
    private readonly IMigrationDataService MigrationDataService;

    [ImportingConstructor]
    public TdIntervalLiteralMinusReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlMinus node, T12ToSnowReplacerContext context, out TdIntervalToSnowLocalContext localCtx)
    {
        localCtx = default(TdIntervalToSnowLocalContext);
        return !MigrationDataService.UseIntervalDatatype
            && AreBothInterval(node, context, ref localCtx);
    }

    protected override SqlExpr NewNode(SqlMinus node, T12ToSnowReplacerContext ctx, ref TdIntervalToSnowLocalContext localCtx)
    {
        // Passing the node's own operator lets the same base builder serve subtraction here and
        // addition in the plus replacer.
        return GeneratesFunctionOrExpression(node, ctx, localCtx, node.Operator);
    }
}
