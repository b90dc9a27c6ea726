/*
 * During pre-conversion assessment, this visitor adds the "BasicCursor" flag to the enclosing
 * procedural object when it visits a SqlCursorDeclare node. It is exported through MEF under the
 * assessment contract name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdBasicCursorVisitor : BaseAssessmentVisitor<SqlCursorDeclare, TdPreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlCursorDeclare node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("BasicCursor");
        }
    }
}
