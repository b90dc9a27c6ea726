/*
 * Rewrites an interval multiplied by a value, in either operand order, into a call to
 * INTERVAL_MULTIPLY_UDF. This happens when the migration does not use an interval datatype and
 * HasPlusOrMinusParent reports no plus or minus parent.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIntervalLiteralMultReplacer : TdIntervalLiteralReplaceAstDelegate<SqlMult, SqlFunctionExpr>
{
    private readonly IMigrationDataService MigrationDataService;

    [ImportingConstructor]
    public TdIntervalLiteralMultReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlMult node, T12ToSnowReplacerContext context, out TdIntervalToSnowLocalContext localCtx)
    {
        localCtx = default(TdIntervalToSnowLocalContext);
        // Because of short-circuiting, the right operand is tried only when the left one yields no
        // qualifier. localCtx starts at its default so it can be passed by ref.
        var isMultForIo = TryLoadIntervalQualifier(node.Left, true, context, ref localCtx)
                          || TryLoadIntervalQualifier(node.Right, false, context, ref localCtx);
        return !MigrationDataService.UseIntervalDatatype
            && isMultForIo
            && !HasPlusOrMinusParent(context);
    }

    protected override SqlFunctionExpr NewNode(SqlMult node, T12ToSnowReplacerContext ctx, ref TdIntervalToSnowLocalContext localCtx)
    {
        var functionName = "INTERVAL_MULTIPLY_UDF";
        // An empty left qualifier means the interval was found on the right. The operands are then
        // swapped so the interval is passed first with its own qualifier, and 3 * INTERVAL gets
        // the same arguments as INTERVAL * 3.
        if (string.IsNullOrEmpty(localCtx.LeftIntervalQualifier))
        {
            return TransformIntoUdfCall(node.Right, node.Left, localCtx.RightIntervalQualifier, ctx, functionName);
        }
        return TransformIntoUdfCall(node.Left, node.Right, localCtx.LeftIntervalQualifier, ctx, functionName);
    }
}
