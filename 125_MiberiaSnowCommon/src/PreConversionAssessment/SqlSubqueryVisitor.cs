/*
 * Counts subqueries for the pre-conversion assessment and decorates the correlated and invalid
 * ones. Each visit is bracketed by PrepareInvalidSubqueryFlag before the children and
 * RestoreInvalidSubqueryFlag on exit. Every subquery whose decorated type isn't None is counted
 * under "Subqueries". Correlated ones are also counted under "CorrelatedSubqueries".
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlSubqueryVisitor : BaseAssessmentVisitor<SqlSubQuery, PreConversionAssessmentContext>
{
    protected override void BeforeChildren(SqlSubQuery node, PreConversionAssessmentContext ctx)
    {
        ctx.PrepareInvalidSubqueryFlag();
    }

    protected override void VisitLogic(SqlSubQuery node, PreConversionAssessmentContext ctx)
    {
        var subQueryType = Decorations.GetDecorationSubQueryType(node, ctx.ItemInstance);

        // Correlated subqueries also enter the next block, since neither correlated type is None,
        // so they are counted under both keys.
        if (subQueryType == SubQueryTypes.CorrelatedScalar || subQueryType == SubQueryTypes.CorrelatedNonScalar)
        {
            ctx.UpdateSubqueryCount(SourceCalculator, "CorrelatedSubqueries");
            Decorations.SetDecorationCorrelatedSubquery(node, ctx.ItemInstance);
        }

        if (subQueryType != SubQueryTypes.None)
        {
            ctx.UpdateSubqueryCount(SourceCalculator, "Subqueries");
            CheckInvalidCases(node, ctx, subQueryType);

            if (ctx.IsInvalidSubquery)
            {
                Decorations.SetDecorationInvalidSubquery(node, ctx.ItemInstance);
            }
        }
    }

    protected override void AlwaysOnExit(SqlSubQuery node, PreConversionAssessmentContext ctx)
    {
        ctx.RestoreInvalidSubqueryFlag();
    }

    private void CheckInvalidCases(SqlSubQuery sqlSubQuery, PreConversionAssessmentContext context, SubQueryTypes type)
    {
        // Any one of these conditions accepts the subquery; an uncorrelated scalar subquery always
        // returns here.
        if (type == SubQueryTypes.UncorrelatedScalar || 
            Decorations.IsSubQueryOperatorValid(sqlSubQuery, context.ItemInstance) ||
            Decorations.GetDecorationCorrelatedSubqueryRequiresAggregateFunction(sqlSubQuery, context.ItemInstance) ||
            Decorations.GetDecorationIsSafeCorrelatedScalarAggregate(sqlSubQuery, context.ItemInstance)
            )
        {
            return;
        }

        // Only subqueries that pass none of the checks above and sit outside a WHERE clause are
        // counted under this key.
        if (!context.InsideWhere)
        {
            context.UpdateSubqueryCount(SourceCalculator, "SubqueriesOutsideWhereClause");
        }
    }
}
