/*
 * Flags "FetchFirstOccurences" on the enclosing procedural object for FETCH statements whose
 * orientation is FIRST; FETCH statements with no orientation or with any other orientation are
 * skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdFetchFirstVisitor : BaseAssessmentVisitor<SqlFetchStatement, TdPreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlFetchStatement node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("FetchFirstOccurences");
        }

        protected override bool IsApplicable(SqlFetchStatement node, TdPreConversionAssessmentContext ctx)
        {
            // The nested property pattern needs OrientationFrom to have a value, its Orientation
            // to have a value, and that value to be a SqlFetchFirst. If OrientationFrom is empty,
            // the result is false before Orientation is ever looked at.
            return node.OrientationFrom is
            {
                HasValue: true,
                Value.Orientation: {HasValue: true, Value: SqlFetchFirst}
            };
        }
    }
}
