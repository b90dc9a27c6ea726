/*
 * During pre-conversion assessment, this visitor adds the "CursorForLoopOccurences" flag to the
 * enclosing procedural object when it visits a SqlForQueryBody node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCursorForLoopVisitor : BaseAssessmentVisitor<SqlForQueryBody, TdPreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlForQueryBody node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorForLoopOccurences");
        }
    }
}
