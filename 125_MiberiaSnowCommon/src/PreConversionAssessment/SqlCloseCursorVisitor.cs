using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for <see cref="SqlCloseStatement"/>.
/// Flags stored procedures that contain nested cursors.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlCloseCursorVisitor : BaseAssessmentVisitor<SqlCloseStatement, PreConversionAssessmentContext>
{
    /// <summary>
    /// Policy hook before children: nested cursor depth/flag bookkeeping (see <see cref="BaseAssessmentVisitor{TAliasNode,TContext}"/>).
    /// </summary>
    protected override void EnterNodeLogic(SqlCloseStatement node, PreConversionAssessmentContext ctx)
        => ctx.NestedCursorUtils.NestedCursorsCount--;

    /// <summary>
    /// Flags procedures with nested cursors and adds to incompatible directives.
    /// </summary>
    protected override void ExitNodeLogic(SqlCloseStatement node, PreConversionAssessmentContext ctx)
    {
        // This runs after the depth has already been lowered on entry.
        if (!ctx.NestedCursorUtils.IsNestedCursor())
        {
            return;
        }

        Decorations.SetNestedCursor(ctx.NestedCursorUtils.MainCursor, ctx.ItemInstance);
        SourceCalculator.Add("NestedCursors");
        ctx.AddFlagImpactingProceduralObject("NestedCursors");
        // Reset clears the nested state after one report, so each nested group is flagged once.
        ctx.NestedCursorUtils.Reset();
    }
}
