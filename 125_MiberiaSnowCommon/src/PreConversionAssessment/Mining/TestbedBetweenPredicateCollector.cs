/*
 * Records each BETWEEN predicate in a mineable object as a classified constant predicate on its
 * left-hand column, passing both bounds as rendered values and as raw expressions. Nothing is
 * recorded outside a mineable scope or when the left operand does not resolve to a column.
 */
#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// `col [NOT] BETWEEN a AND b`: both bounds are recorded against the resolved column, with `NOT` giving the negated operator.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedBetweenPredicateCollector : TestbedValuePredicateCollectorBase<SqlBetweenPredicate>
{
    [ImportingConstructor]
    public TestbedBetweenPredicateCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier,
        ICopiedColumnTracer copiedColumnTracer)
        : base(store, migrationDataService, classifier, copiedColumnTracer) { }

    protected sealed override void EnterNodeLogic(SqlBetweenPredicate node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        if (MiningResolution.ResolveDefaultedColumnOperand(node.LeftExpr, ctx.SymbolResolver) is not { } column)
        {
            return;
        }

        var between = node.BetweenPredicatePart2;
        // Negation is read from the presence of the NOT token, so `x NOT BETWEEN 1 AND 5` records
        // the operator "NOT BETWEEN" with values for 1 and 5, in source order.
        bool isNegated = between.Not.HasValue;
        AddClassifiedConstantPredicate(
            ctx,
            column,
            isNegated ? "NOT BETWEEN" : "BETWEEN",
            values: [
                MiningResolution.RenderPredicateValue(between.Expr, ctx),
                MiningResolution.RenderPredicateValue(between.Expr2, ctx)
            ],
            [between.Expr, between.Expr2],
            subject: node.LeftExpr);
    }
}
