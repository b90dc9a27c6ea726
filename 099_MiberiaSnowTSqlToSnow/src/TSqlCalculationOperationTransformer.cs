/*
 * Exports a T-SQL-to-JavaScript delegate for ANSI SqlCalculationOperation nodes. MEF injects a
 * CalculationOperationTransformer through the importing constructor. Each transform forwards the
 * node to that transformer, but only when the target slot accepts JavaScript expressions.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCalculationOperationTransformer
    : TSqlBaseTransformer<SqlCalculationOperation, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    private readonly CalculationOperationTransformer calculationOperationTransformer;

    /// <summary>
    /// MEF supplies the CalculationOperationTransformer instance when it composes this export.
    /// </summary>
    [ImportingConstructor]
    public TSqlCalculationOperationTransformer(
        CalculationOperationTransformer calculationOperationTransformer)
    {
        this.calculationOperationTransformer = calculationOperationTransformer;
    }

    protected override void Transform(
        SqlCalculationOperation node,
        IBuilderSlot target,
        TSqlToJSContext ctx)
    {
        // A slot that is not an IBuilderSlot<JSExpr> receives nothing, and the node produces no
        // output here.
        if (target is IBuilderSlot<JSExpr> targetScSnippet)
        {
            calculationOperationTransformer.TransformCalculationOperation(node,
                targetScSnippet, ctx);
        }
    }
}
