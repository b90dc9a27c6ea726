/*
 * Base for assessment delegates that count statements needing review. Each TNode that passes
 * IsApplicable gets a label from the subclass, and the calculator's count for that label in the
 * current file goes up by one.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;

public abstract class BaseCriticalStatementForReviewingCollector<TNode>
    : BaseSearchAstDelegate<TNode, PreConversionAssessmentContext>
    where TNode : class, ISqlCompound
{
    private readonly ICriticalStatementsForReviewingCalculator calculator;

    protected abstract string CriticalStatementToCollect(PreConversionAssessmentContext context);

    /// <summary>
    /// Composition supplies the calculator through this constructor, and subclasses forward their
    /// own imported calculator to it.
    /// </summary>
    [ImportingConstructor]
    protected BaseCriticalStatementForReviewingCollector([Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator)
    {
        this.calculator = calculator;
    }

    protected override void Visit(TNode node, PreConversionAssessmentContext ctx)
    {
        if (!IsApplicable(node, ctx))
        {
            return;
        }

        // The label is chosen from the context on each visit, so one node type can count under
        // different labels, such as function versus procedure.
        calculator.IncreaseCount(CriticalStatementToCollect(ctx), ctx.CurrentFileName);
    }
}
