/*
 * Flags the procedural object under assessment when a cursor declaration is visited. The whole
 * effect is one named flag, "BasicCursor", added to the shared assessment context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Flags procedural objects that declare cursors.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlBasicCursorVisitor : BaseAssessmentVisitor<SqlCursorDeclare, TSqlPreConversionAssessmentContext>
{
    protected override void VisitLogic(SqlCursorDeclare node, TSqlPreConversionAssessmentContext ctx)
    {
        ctx.AddFlagImpactingProceduralObject("BasicCursor");
    }
}
