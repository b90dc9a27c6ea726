using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Base class for handling SQL open cursor visits in pre-conversion assessment.
/// Provides common logic for tracking nested cursors and identifying cursor loops.
/// </summary>
/// <typeparam name="TNode">The type of the AST node being visited.</typeparam>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public abstract class BaseOpenCursorVisitor<TNode> : BaseAssessmentVisitor<TNode, PreConversionAssessmentContext>
    where TNode : SqlCompound
{
    /// <summary>
    /// Policy hook before children: nested cursor depth/flag bookkeeping (see <see cref="BaseAssessmentVisitor{TAliasNode,TContext}"/>).
    /// </summary>
    protected override void EnterNodeLogic(TNode node, PreConversionAssessmentContext ctx)
    {
        // The depth rises on every OPEN and falls on every CLOSE, so unbalanced OPEN/CLOSE pairs
        // leave the count off for the rest of the traversal.
        ctx.NestedCursorUtils.NestedCursorsCount++;
        // Once a cursor FOR loop is seen inside the depth, the flag stays set until Reset is
        // called.
        if (ctx.NestedCursorUtils.IsCursorForLoop())
        {
            ctx.NestedCursorUtils.IsNestedCursorForLoop = true;
        }
    }

    /// <summary>
    /// Policy hook after children: records the main cursor or flags nested cursors.
    /// </summary>
    protected override void ExitNodeLogic(TNode node, PreConversionAssessmentContext ctx)
    {
        var nestedCursorCount = ctx.NestedCursorUtils.NestedCursorsCount;
        // The main cursor is recorded only at depth 1 and outside a cursor loop; deeper opens mark
        // nesting instead.
        if (nestedCursorCount is 1 && !ctx.NestedCursorUtils.IsCursorForLoop())
        {
            ctx.NestedCursorUtils.MainCursor = node;
        }
        else if (nestedCursorCount > 1)
        {
            ctx.NestedCursorUtils.HasNestedCursors = true;
        }
    }
}
