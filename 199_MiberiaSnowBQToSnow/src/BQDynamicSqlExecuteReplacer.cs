/*
 * Replaces BigQuery EXECUTE IMMEDIATE statements that have named USING bindings, once dynamic SQL
 * analysis has resolved their expression. IsApplicable checks all of these conditions. ReplaceNode
 * swaps the body for the resolved expression and calls the named USING helpers of
 * BQExecuteImmediateReplacerBase. It then copies decorations from the original statement and emits
 * the analysis diagnostics.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDynamicSqlExecuteReplacer : DynamicSqlExecuteReplacer
{
    [ImportingConstructor]
    public BQDynamicSqlExecuteReplacer([Import(AllowDefault = true)] IEwiInformationService? ewiInformation = null)
        : base(ewiInformation)
    {
    }

    protected override bool IsApplicable(ISqlDynamicSqlExecution node, ToSnowContext context)
    {
        return node is SqlExecute execute
               && execute.ExecuteStart is SqlExecuteImmediate
               && BQExecuteImmediateReplacerBase.HasNamedUsing(execute)
               && node.GetDynamicSqlExpression() != null
               && DidAnalyzerRun(context);
    }

    protected override bool ReplaceNode(ISqlDynamicSqlExecution node, ToSnowContext ctx, out ICompound result)
    {
        // The type checks are repeated here. If the body is not an expression or no dynamic
        // expression exists, the node is returned untouched with false.
        if (node is not SqlExecute execute
            || execute.ExecuteBody is not SqlExecuteBodyExpr executeBodyExpr
            || node.GetDynamicSqlExpression() is not { } dynamicSqlExpression)
        {
            result = node;
            return false;
        }

        var executeBody = Sql.ExecuteBodyExpr(
            dynamicSqlExpression.ToBodyExpr(),
            executeBodyExpr.ExecuteOptions);

        var executeWithBody = execute.Copy(executeStart: null, executeBody: executeBody, ctx);

        // The named USING rewrite runs on the copy that already holds the resolved body. The cast
        // throws if ctx is not a BQToSnowContext.
        var finalNode = BQExecuteImmediateReplacerBase.ShouldRewriteNamedUsing(executeWithBody)
            ? BQExecuteImmediateReplacerBase.RewriteNamedUsingAndLower(executeWithBody, (BQToSnowContext)ctx)
            : executeWithBody;

        // Decorations come from the original execute so they survive the rebuild. They are copied
        // before the diagnostics step, which may replace finalNode through the ref.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(finalNode, execute);
        EmitResolvedDynamicSqlDiagnostics(node, ref finalNode, ctx);

        result = finalNode;
        return true;
    }
}
