/*
 * Rewrites an addition of two intervals when the migration does not use an interval datatype.
 * AreBothInterval in the shared base decides whether both operands qualify and may fill the
 * context that NewNode hands on.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIntervalLiteralPlusReplacer : TdIntervalLiteralReplaceAstDelegate<SqlPlus, SqlExpr>
{
    private readonly IMigrationDataService MigrationDataService;

    [ImportingConstructor]
    public TdIntervalLiteralPlusReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlPlus node, T12ToSnowReplacerContext context, out TdIntervalToSnowLocalContext localCtx)
    {
        // Starts from the default context so the ref call can fill it.
        localCtx = default(TdIntervalToSnowLocalContext);
        return !MigrationDataService.UseIntervalDatatype
            && AreBothInterval(node, context, ref localCtx);
    }

    protected override SqlExpr NewNode(SqlPlus node, T12ToSnowReplacerContext ctx, ref TdIntervalToSnowLocalContext localCtx)
    {
        // node.Operator tells the shared builder to add; the minus replacer passes its own
        // operator through the same call.
        return GeneratesFunctionOrExpression(node, ctx, localCtx, node.Operator);
    }
}
