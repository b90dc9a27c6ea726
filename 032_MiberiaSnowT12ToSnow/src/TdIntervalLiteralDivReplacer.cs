/*
 * Rewrites an interval divided by a value into a call to INTERVAL_DIVIDE_UDF, when the migration
 * does not use an interval datatype, the dividend yields an interval qualifier and
 * HasPlusOrMinusParent reports no plus or minus parent.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIntervalLiteralDivReplacer : TdIntervalLiteralReplaceAstDelegate<SqlDiv, SqlFunctionExpr>
{
    private readonly IMigrationDataService MigrationDataService;

    [ImportingConstructor]
    public TdIntervalLiteralDivReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlDiv node, T12ToSnowReplacerContext context, out TdIntervalToSnowLocalContext localCtx)
    {
        // Assigned first because it is passed by ref. Only the left operand is tested, so a value
        // divided by an interval does not match.
        localCtx = default(TdIntervalToSnowLocalContext);
        return !MigrationDataService.UseIntervalDatatype
            && TryLoadIntervalQualifier(node.Left, true, context, ref localCtx)
            && !HasPlusOrMinusParent(context);
    }

    protected override SqlFunctionExpr NewNode(SqlDiv node, T12ToSnowReplacerContext ctx, ref TdIntervalToSnowLocalContext localCtx)
    {
        var functionName = "INTERVAL_DIVIDE_UDF";
        return TransformIntoUdfCall(node.Left, node.Right, localCtx.LeftIntervalQualifier, ctx, functionName);
    }
}
