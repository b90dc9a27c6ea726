/*
 * Classifies each read of the session-global error variable. It is marked provably zero when
 * analysis proves that, or when the value is passed as zero unless raised and the read sits inside
 * a TRY. Otherwise it is marked zero-unless-raised when it is passed or returned as zero unless
 * raised. Other @ names, and error reads that fit no case, get no mark.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlErrorResetReadPreprocess : BaseSearchAstDelegate<Miberia.Transact.Sql.Ast.TSqlAtNameExpr, TSqlPreProcessContext>
{
    protected override void Visit(Miberia.Transact.Sql.Ast.TSqlAtNameExpr node, TSqlPreProcessContext ctx)
    {
        if (!TSqlToSSAtNameBinding.IsError(node)
            || !TSqlSystemVariableUtils.IsSessionGlobal(node, ctx))
        {
            return;
        }

        if (TSqlErrorResetAnalysis.IsProvablyZero(node, ctx))
        {
            TSqlDecorations.MarkErrorProvablyZero(node, ctx.ItemInstance);
            return;
        }

        var passesZeroUnlessRaised = TSqlErrorResetAnalysis.IsPassedZeroUnlessRaised(node, ctx);
        // The provably-zero branch returns early, so a node gets at most one mark; the passed test
        // is computed once and reused by both branches.
        if (passesZeroUnlessRaised && TSqlErrorResetAnalysis.IsInsideTry(node, ctx))
        {
            TSqlDecorations.MarkErrorProvablyZero(node, ctx.ItemInstance);
        }
        else if (passesZeroUnlessRaised || TSqlErrorResetAnalysis.IsReturnedZeroUnlessRaised(node, ctx))
        {
            TSqlDecorations.MarkErrorZeroUnlessRaised(node, ctx.ItemInstance);
        }
    }
}
