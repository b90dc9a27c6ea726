/*
 * Counts SELECT nodes met while the context reports it is inside a view. TdCreateViewVisitor reads
 * this count to judge the view and then resets it.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdNestedSelectInViewVisitor : BaseAssessmentVisitor<SqlSelect, TdPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(SqlSelect node, TdPreConversionAssessmentContext ctx)
        {
            return ctx.IsView;
        }

        protected override void VisitLogic(SqlSelect node, TdPreConversionAssessmentContext ctx)
        {
            // Every applicable SqlSelect, nested or top-level, adds one, so a view whose query has
            // 11 SELECTs in total reaches 11.
            ctx.NestedSelectsInViewCount++;
        }
    }
}
