using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for detecting <see cref="SqlSelect"/> subqueries with more than one result column
/// without a valid operator (EXISTS, IN), quantified comparison (=ANY, =SOME, =ALL).
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlSelectSubqueryVisitor : BaseAssessmentVisitor<SqlSelect, PreConversionAssessmentContext>
{
    public override PriorityLevel SCPriority { get; } = PriorityLevel.High;

    /// <summary>
    /// Determines if the visitor should operate on the current node based on decorations.
    /// </summary>
    protected override bool IsApplicable(SqlSelect node, PreConversionAssessmentContext ctx)
    {
        // Only the nearest enclosing subquery is checked; an outer subquery with a valid operator
        // does not clear an inner one.
        var parentSubquery = ctx.GetParents()
            .FirstOrDefault(ctx, (_, x) => x is SqlSubQuery) as SqlSubQuery;

        // EXISTS, IN and quantified-comparison visitors mark subqueries valid before their
        // children are visited, so a SELECT inside such a subquery is not counted.
        if (parentSubquery is null || Decorations.IsSubQueryOperatorValid(parentSubquery, ctx.ItemInstance))
        {
            return false;
        }

        var subqueryType = Decorations.GetDecorationSubQueryType(parentSubquery, ctx.ItemInstance);
        // Only non-scalar subqueries, correlated or not, are counted; scalar and None types never
        // are.
        return subqueryType is SubQueryTypes.CorrelatedNonScalar or SubQueryTypes.UncorrelatedNonScalar;
    }

    /// <summary>
    /// Policy hook before children: updates the count of subqueries with more than one result column.
    /// </summary>
    protected override void EnterNodeLogic(SqlSelect node, PreConversionAssessmentContext ctx)
        => ctx.UpdateSubqueryCount(SourceCalculator, "SubqueriesWithMoreThanOneResultColumn");
}
