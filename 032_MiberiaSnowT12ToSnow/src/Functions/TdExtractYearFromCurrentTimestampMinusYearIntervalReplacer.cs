/*
 * Matches EXTRACT applied to the current timestamp minus a year interval, at Highest priority
 * under the EXTRACT key. The helper's match result is produced in IsApplicable and passed by
 * reference into NewNode. NewNode builds the replacement with the helper's EmitDateAddExtract and
 * puts the DATEINTERVAL issue on the result.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using static Miberia.Snow.Common.LiteralEmitterUtils;

namespace Miberia.Snow.T12ToSnow.Functions;

[Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdExtractYearFromCurrentTimestampMinusYearIntervalReplacer : TdSingleReplaceAstDelegate<
    SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext, TdExtractFromDateArithmeticMatch>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;
    protected override object SelectionKey => "EXTRACT";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext context,
        out TdExtractFromDateArithmeticMatch localCtx)
    {
        // The out value must be assigned even when an error node short-circuits the helper call.
        localCtx = default;
        return !node.IsError && TdExtractFromDateArithmeticHelper.TryMatchCurrentTimestampMinusYearInterval(
            node,
            out localCtx);
    }

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext ctx,
        ref TdExtractFromDateArithmeticMatch localCtx)
    {
        var rewritten = TdExtractFromDateArithmeticHelper.EmitDateAddExtract(node, localCtx, ctx);

        // The decoration goes on the rewritten node, since the original node is replaced.
        this.EwiProcessor.AddEwiDecoration(rewritten, ctx, IssueName.DATEINTERVAL);

        return rewritten;
    }
}
