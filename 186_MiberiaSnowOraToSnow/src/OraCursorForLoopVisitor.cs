/*
 * Flags each visited cursor FOR loop and detects nested ones through the shared NestedCursorUtils
 * state. Entering a loop either records it as the main cursor or marks the state as nested.
 * Exiting a nested loop decorates the recorded main cursor, counts it once and flags
 * "NestedCursors", and every exit then resets the state.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorForLoopVisitor :
        BaseAssessmentVisitor<OraPlCursorForLoop, PreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraPlCursorForLoop node, PreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorForLoop");
        }

        protected override void EnterNodeLogic(OraPlCursorForLoop node, PreConversionAssessmentContext ctx)
        {
            // Recomputed on each entry from the nested cursor count, before
            // VerifyNestedCursorForLoop reads it.
            ctx.NestedCursorUtils.HasCursorForLoop = ctx.NestedCursorUtils.NestedCursorsCount > 0;
            VerifyNestedCursorForLoop(node, ctx);
        }

        protected override void ExitNodeLogic(OraPlCursorForLoop node, PreConversionAssessmentContext ctx)
        {
            if (ctx.NestedCursorUtils.IsNestedCursorForLoop)
            {
                // The decoration goes on the main cursor recorded on entry, not on the loop now
                // exiting.
                Decorations.SetNestedCursor(ctx.NestedCursorUtils.MainCursor, ctx.ItemInstance);
                SourceCalculator.Add("NestedCursors", 1);
                ctx.AddFlagImpactingProceduralObject("NestedCursors");
            }
            // Called after every loop, nested or not, so the next loop starts from whatever state
            // Reset leaves.
            ctx.NestedCursorUtils.Reset();
        }

        private void VerifyNestedCursorForLoop(OraPlCursorForLoop node, PreConversionAssessmentContext ctx)
        {
            //When a CursorForLoop was already found, this one is a NestedCursorForLoop
            if (ctx.NestedCursorUtils.IsCursorForLoop())
            {
                ctx.NestedCursorUtils.IsNestedCursorForLoop = true;
                return;
            }

            //The main cursor corresponds when the HasCursorForLoop is false and the IsNestedCursorForLoop is false
            if (ctx.NestedCursorUtils is { HasCursorForLoop: false, IsNestedCursorForLoop: false })
            {
                // Only a loop entered with both flags false becomes the main cursor, so an inner
                // loop does not replace the outer one.
                ctx.NestedCursorUtils.MainCursor = node;
            }
        }
    }
}
