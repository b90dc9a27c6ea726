/*
 * Counts views that contain more than ten SELECTs. The count comes from NestedSelectsInViewCount,
 * which TdNestedSelectInViewVisitor increments for each SqlSelect seen while the context is in a
 * view. When that count is above ten, this visitor adds 1 to "ViewsWithMoreThanTenSelects". On
 * exit it always resets the count.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCreateViewVisitor : SqlBaseCreateViewVisitor<TdPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(SqlCreateView node, TdPreConversionAssessmentContext ctx)
        {
            // The test is strict: 11 counted selects qualify, but exactly 10 do not.
            return ctx.NestedSelectsInViewCount > 10;
        }

        protected override void VisitLogic(SqlCreateView node, TdPreConversionAssessmentContext ctx)
        {
            SourceCalculator.Add("ViewsWithMoreThanTenSelects", 1, false);
        }

        protected override void AlwaysOnExit(SqlCreateView node, TdPreConversionAssessmentContext ctx)
        {
            // The reset runs whether or not the view qualified, so the next view's count starts at
            // zero rather than carrying over this one's.
            ctx.NestedSelectsInViewCount = 0;
        }
    }
}
