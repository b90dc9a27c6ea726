/*
 * Replaces a statement that writes a variable with a Snowflake Scripting statement. IsApplicable
 * recognizes three shapes: a plain assignment, a bare activity-count SELECT INTO, and a handler's
 * captured error-text read. It stores what it found in VariableAssignLocalContext, and NewNode
 * builds from that payload without re-reading the source. Before the children are visited, a plain
 * assignment clears any rewritten dynamic query remembered for its target and notes the target as
 * a live writer. Plain assignments try a checked seconds-interval form first and otherwise fall
 * back to a direct assignment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSVariableAssignReplacer : TdSingleReplaceAstDelegate<TdStat, SfStat, T12ToSnowReplacerContext, TdToSSVariableAssignReplacer.VariableAssignLocalContext>
{
    /// <summary>
    /// Carries informed selects rewritten into a synthesized assignment.
    /// </summary>
    public enum RewrittenSelectKind : byte
    {
        /// <summary>
        /// First member, value zero, so a default payload reads as Assignment. A plain assignment
        /// sets no Kind and lands in the fall-through branches of NewNode.
        /// </summary>
        Assignment,
        ActivityCount,
        ErrorText,
    }

    /// <summary>Analysis payload from the gate; the write happens only in <see cref="NewNode(TdStat, T12ToSnowReplacerContext, ref VariableAssignLocalContext)"/>.</summary>
    public struct VariableAssignLocalContext
    {
        public RewrittenSelectKind Kind;
        public string TargetName;
        /// <summary>
        /// Set by the activity-count reader. When true, NewNode attaches a ROW_COUNT warning to the
        /// built statement.
        /// </summary>
        public bool ActivityCountObserved;
        public string ErrorTextFunction;
        /// <summary>
        /// Start and length passed to the error-text builder. They are only filled when Kind is
        /// ErrorText.
        /// </summary>
        public int ErrorTextStart;
        public int ErrorTextLength;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override void BeforeChildren(TdStat node, T12ToSnowReplacerContext ctx,
        ref VariableAssignLocalContext localCtx)
    {
        // Runs before the children are visited, so a query recorded for an earlier write of the
        // same variable is cleared before this statement's own expressions are handled.
        if (node.Stat is TdAssignmentStat bareVariableWrite)
        {
            // Forget any rewritten query recorded for the target before this statement writes it.
            string targetName = bareVariableWrite.Left.GetName(NameFormat.Default);
            ctx.ForgetRewrittenDynamicSqlTarget(targetName);
            ctx.NoteLiveDynamicSqlWriter(targetName);
        }

        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context,
        out VariableAssignLocalContext localCtx)
    {
        localCtx = default;
        if (!base.IsApplicable(node, context, out localCtx))
            return false;

        // Checked before the two SELECT readers, so an assignment statement never reaches them.
        if (node.Stat is TdAssignmentStat)
            return true;

        // Each reader's out values are used only when it succeeds. When a statement matches both
        // readers, the activity-count form wins because it is tried first.
        if (TdBareActivityCountInto.TryRead(node, context, out string bareTargetName,
                out bool activityCountObserved))
        {
            localCtx.Kind = RewrittenSelectKind.ActivityCount;
            localCtx.TargetName = bareTargetName;
            localCtx.ActivityCountObserved = activityCountObserved;
            return true;
        }

        if (TdHandlerCapturedSqlCodeErrorText.TryRead(node, context, out string errorTextTarget,
                out string errorTextFunction, out int errorTextStart, out int errorTextLength))
        {
            localCtx.Kind = RewrittenSelectKind.ErrorText;
            localCtx.TargetName = errorTextTarget;
            localCtx.ErrorTextFunction = errorTextFunction;
            localCtx.ErrorTextStart = errorTextStart;
            localCtx.ErrorTextLength = errorTextLength;
            return true;
        }
        // Any other statement is not replaced by this delegate.
        return false;
    }

    protected override SfStat NewNode(TdStat node, T12ToSnowReplacerContext ctx,
        ref VariableAssignLocalContext localCtx)
    {
        // Dispatch is driven by the payload from IsApplicable. Any Kind other than the two SELECT
        // forms continues into the assignment branches below.
        if (localCtx.Kind == RewrittenSelectKind.ActivityCount)
        {
            SfStat counted = TdBareActivityCountInto.Build(localCtx.TargetName);
            if (localCtx.ActivityCountObserved)
            {
                EwiProcessor.AddEwiDecoration(
                    counted, ctx, IssueName.ROW_COUNT, CommentPos.Before);
            }
            return counted;
        }

        if (localCtx.Kind == RewrittenSelectKind.ErrorText)
        {
            SfStat captured = TdHandlerCapturedSqlCodeErrorText.Build(
                localCtx.TargetName, localCtx.ErrorTextFunction,
                localCtx.ErrorTextStart, localCtx.ErrorTextLength);
            // The error-text rewrite always carries the under-captured warning, while the
            // activity-count rewrite is flagged only when it was observed.
            EwiProcessor.AddEwiDecoration(
                captured, ctx, IssueName.SQLERROR_TEXT_UNDER_CAPTURED, CommentPos.Before);
            return captured;
        }

        // The seconds-interval rewrite applies only when both this node and the original node
        // are marked SecondsIntervalRewriteKind.Assignment and assign the same variable.
        if (node.Stat is TdAssignmentStat plainAssignment
            && TdDecorations.GetSecondsIntervalRewriteKind(plainAssignment, ctx.ItemInstance)
                == SecondsIntervalRewriteKind.Assignment
            && ctx.OriginalNode is TdStat enclosingOriginal
            && enclosingOriginal.Stat is TdAssignmentStat enclosingAssignment
            && TdDecorations.GetSecondsIntervalRewriteKind(enclosingAssignment, ctx.ItemInstance)
                == SecondsIntervalRewriteKind.Assignment
            && TdSecondsIntervalVariableAdmitter.IsSameName(enclosingAssignment.Left, plainAssignment.Left))
        {
            // BuildCheckedAssignment may return null. In that case control falls through to the
            // plain assignment below.
            SfStat checkedAssignment = TdSecondsIntervalEmitter.BuildCheckedAssignment(
                plainAssignment.Left, enclosingAssignment.Right);
            if (checkedAssignment is not null)
            {
                // The overflow exception is declared once per procedure. When several assignments
                // take this path, the tracker check stops a second INTERVAL_FIELD_OVERFLOW
                // declaration.
                if (!ctx.ProcedureDeclarationItemTracker
                    .HasDeclarationNamed("INTERVAL_FIELD_OVERFLOW"))
                {
                    ctx.AddOutermostDeclarationItem(TdSecondsIntervalEmitter.BuildOverflowException(ctx));
                }
                return checkedAssignment;
            }
        }

        // Both sides are kept as they are and only the statement form changes. The semicolon is
        // printed only when the source statement had one.
        if (node.Stat is TdAssignmentStat { Left: var left, Right: var rightValue })
        {
            // For the variable assignment from a SELECT query the query could be a create temp table inline rewritten
            // so we should check the query type and publish information about the assigned variable type,
            // so later on we can know if the variable was assigned an open cursor
            T12Utils.CheckAssignedVariableValidQuery((TdAssignmentStat)node.Stat, ctx);

            SfAssignStat variableAssign = Sf.AssignStat(
                left,
                rightValue);
            return Sf.Stat(variableAssign, node.Semicolon.HasValue);
        }

        return Sf.Stat(node.Stat);
    }
}
